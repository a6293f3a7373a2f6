/*
 * Shows an HtmlTextDComponent in a Windows Forms control as a single DotNetBar label that fills
 * the control. The item arrives either through the object constructor, which also stores it in
 * Tag, or through InitControl. Each PropertyChanged the item raises triggers VisualizeItem, which
 * copies font, alignment, wrap and colour onto the label and runs the item's Content through a
 * BaseRenderer with the dashboard parameters before showing the rendered text. The designer class
 * reads the item back from Tag when the control is sited, so Tag must hold the item before
 * design-time initialisation.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Cymevio.Dashboard.Core.Data;
using Cymevio.Framework.Services;
using Cymevio.Business.Logic.Renderer;
using Cymevio.Business.Framework;
using Cymevio.Business.Data.Base;
using Cymevio.Common.Framework.Services;


namespace Cymevio.Dashboard.Controls.Visualizers
{
    /// <summary>
    /// Visualizer for an HTML text component.
    /// </summary>
    [Designer(typeof(HtmlTextComponentDesigner))]
    public class HtmlComponentWin : BaseComponent
    {
        /// <summary>
        /// The item being shown, set by the object constructor, by InitControl and by the designer;
        /// every _VisualizeItem call reads it without a null check.
        /// </summary>
        public HtmlTextDComponent txtItem;
        public DevComponents.DotNetBar.LabelX TextLabel { get; private set; }
        System.ComponentModel.IContainer components;

        /// <summary>
        /// One renderer serves the whole life of the control; its Content is overwritten before
        /// every Render call, so no earlier text carries over.
        /// </summary>
        BaseRenderer textRenderer = new BaseRenderer();
        public HtmlComponentWin()
        {
            // This call is required by the Windows.Forms Designer.
            this.Controls.Clear();
            InitializeComponent();

        }

        public HtmlComponentWin(object obj)
            : this()
        {
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Tag = obj;
            this.txtItem = (HtmlTextDComponent)obj;
            // From here on, any property change on the item redraws the control immediately.
            this.txtItem.PropertyChanged += new PropertyChangedEventHandler(txtItem_PropertyChanged);
        }
        void txtItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.VisualizeItem();
        }
        #region IComponentVisualizer implementation

        
        public override void InitControl(IDashboardService dbService, IProjectService ips, IMainService mainService, IFrameworkServiceProvider ifsp, BaseDComponent vitem)
        {
            // Cleared before the base initialisation runs, so the base already sees progress
            // display switched off for this text view.
            this.showProgress = false;
            base.InitControl(dbService, ips, mainService, ifsp, vitem);
            // The as cast leaves txtItem null when vitem is another component type, and the first
            // property read in _VisualizeItem would then throw.
            txtItem = vitem as HtmlTextDComponent;

        }
        public override void LoadVisualizer()
        {
           
        }

        protected override void _VisualizeItem(bool designMode)
        {
            this.TextLabel.Font = this.txtItem.Font;
            this.TextLabel.TextAlignment = this.txtItem.TextAlignment;
            this.TextLabel.WordWrap = this.txtItem.TextWrap;
            this.TextLabel.ForeColor = this.txtItem.ForeColor;
            this.textRenderer.Content = this.txtItem.Content;
            // Render fills ContentRendered from Content and the current request parameters, so it
            // must run before ContentRendered is read on the next line.
            this.textRenderer.Render(this.ids, ids.GetPrameters());
            this.TextLabel.Text = this.textRenderer.ContentRendered;
            // Forces an immediate repaint of the label instead of waiting for the next paint
            // message.
            this.TextLabel.Refresh();
        }


        #endregion

        private void lbText_Click(object sender, EventArgs e)
        {
            // The label covers the whole control, so its clicks are passed on as this component's
            // click.
            this.OnClick();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.TextLabel = new DevComponents.DotNetBar.LabelX();
            this.SuspendLayout();
            // 
            // TextLabel
            // 
            this.TextLabel.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.TextLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TextLabel.Location = new System.Drawing.Point(0, 0);
            this.TextLabel.Name = "TextLabel";
            this.TextLabel.Size = new System.Drawing.Size(411, 62);
            this.TextLabel.TabIndex = 0;
            this.TextLabel.Click += new System.EventHandler(this.lbText_Click);
            // 
            // TextComponent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.TextLabel);
            this.Name = "TextComponent";
            this.Size = new System.Drawing.Size(411, 62);
            this.ResumeLayout(false);

        }
        #endregion
    }
    public class HtmlTextComponentDesigner : System.Windows.Forms.Design.ControlDesigner
    {
        private string Text
        {
            get
            {
                return this.Control.Text;
            }
            set
            {
                this.Control.Text = value;
                ((TextBoxBase)this.Control).Select(0, 0);
            }
        }

        public override void Initialize(System.ComponentModel.IComponent comp)
        {
            base.Initialize(comp);
            var txtcomp = (HtmlComponentWin)comp;
            // Lets the label be selected and edited on its own at design time under the name
            // TextLabel.
            this.EnableDesignMode(txtcomp.TextLabel, "TextLabel");

            // The designer path does not go through InitControl, so the item is read back from
            // Tag; Tag must already hold an HtmlTextDComponent or the cast throws.
            txtcomp.txtItem = (HtmlTextDComponent)txtcomp.Tag;
            txtcomp.VisualizeItem();
        }
    }
}
