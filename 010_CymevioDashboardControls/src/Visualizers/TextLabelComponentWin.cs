/*
 * WinForms visualizer that shows a TextDComponent in a LabelX docked to fill the control. The
 * constructor that takes an object stores it in Tag and txtItem, and redraws on each of its
 * property changes. InitControl turns off progress and replaces txtItem with the dashboard item.
 * _VisualizeItem copies font, orientation, alignment, wrapping and colour to the label. It then
 * renders the content through BaseRenderer with the parameters from ids and shows the result. A
 * click on the label raises OnClick.
 */
using System;
using DevComponents.DotNetBar;
using Cymevio.Business.Framework;
using Cymevio.Business.Logic.Renderer;
using Cymevio.Common.Framework.Services;
using Cymevio.Common.Object;
using Cymevio.Dashboard.Core.Data;
using Cymevio.Framework.Services;

namespace Cymevio.Dashboard.Controls.Visualizers
{
    [System.ComponentModel.Designer(typeof(TextComponentDesigner))]
    public class TextLabelComponentWin : BaseComponent
    {
        private BaseRenderer textRenderer = new BaseRenderer();
        private System.ComponentModel.IContainer components;

        public TextLabelComponentWin()
        {
            // Cleared first, so the label added by InitializeComponent is the only child control.
            this.Controls.Clear();
            this.InitializeComponent();
        }

        public TextLabelComponentWin(object obj)
        {
            this.Controls.Clear();
            this.InitializeComponent();

            this.Tag = obj;

            this.txtItem = (TextDComponent)obj;
            this.txtItem.PropertyChanged += txtItem_PropertyChanged;
        }

        public TextDComponent txtItem;

        public LabelX TextLabel { get; private set; }

        private void txtItem_PropertyChanged(object sender,
            System.ComponentModel.PropertyChangedEventArgs e)
        {
            VisualizeItem();
        }

        public override void InitControl(IDashboardService dbService, IProjectService ips, IMainService mainService, IFrameworkServiceProvider ifsp, BaseDComponent vitem)
        {
            showProgress = false;

            base.InitControl(dbService, ips, mainService, ifsp, vitem);

            // Becomes null when vitem is not a TextDComponent.
            txtItem = vitem as TextDComponent;
        }

        public override void LoadVisualizer()
        {
        }

        protected override void _VisualizeItem(bool designMode)
        {
            TextLabel.Font = txtItem.Font;
            // Maps by position, not by name. The integer value of TextOrientation indexes the
            // eOrientation values in ascending value order; for example, 1 selects the second
            // value.
            TextLabel.TextOrientation = (eOrientation)Enum.GetValues(typeof(eOrientation)).GetValue((int)txtItem.TextOrientation);
            TextLabel.TextAlignment = txtItem.TextAlignment;
            TextLabel.WordWrap = txtItem.TextWrap;

            // The colour is set both on the background style's text and on the control itself.
            TextLabel.BackgroundStyle.TextColor = txtItem.ForeColor;
            TextLabel.ForeColor = txtItem.ForeColor;

            textRenderer.Content = txtItem.Content;
            // Placeholders in Content are resolved against ids with its current parameters; ids
            // must be set at this point.
            textRenderer.Render(ids, ids.GetPrameters());

            TextLabel.Text = textRenderer.ContentRendered;

            // Refresh forces an immediate redraw with the new text and style.
            TextLabel.Refresh();
        }

        private void lbText_Click(object sender, EventArgs e)
        {
            OnClick();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the label docked to fill a 411 by 62 control, with square corners, and routes
        /// its Click to lbText_Click.
        /// </summary>
        private void InitializeComponent()
        {
            this.TextLabel = new LabelX();
            this.SuspendLayout();

            this.TextLabel.BackgroundStyle.CornerType = eCornerType.Square;
            this.TextLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TextLabel.Location = new System.Drawing.Point(0, 0);
            this.TextLabel.Name = "TextLabel";
            this.TextLabel.Size = new System.Drawing.Size(411, 62);
            this.TextLabel.TabIndex = 0;
            this.TextLabel.Click += new EventHandler(this.lbText_Click);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.TextLabel);
            this.Name = "TextComponent";
            this.Size = new System.Drawing.Size(411, 62);
            this.ResumeLayout(false);
        }
    }
}
