/*
 * Builds a column of labelled text boxes on a docked panel, one for each named TextDComponent in a
 * TextBoxComponent, and turns their contents into dashboard parameter values. _VisualizeItem
 * creates the controls and records each text box in controlDic under its item name; GetParameters
 * later reads that dictionary. Pressing Enter in a text box asks the dashboard service to refresh
 * all items. Visualization runs from InitControl, and, with the item constructor, also on each
 * property change of the item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Cymevio.Dashboard.Core.Data;

using Cymevio.Business.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Dashboard.Core;
using Cymevio.Dashboard.Core.Parameters;
using Cymevio.Framework.Services;
using DevComponents.DotNetBar;
using DevComponents.Editors;
using DevComponents.DotNetBar.Controls;
using System.Globalization;


namespace Cymevio.Dashboard.Controls.Visualizers
{
    [System.ComponentModel.Designer(typeof(ParameterComponentDesigner))]
    public class TextBoxComponentWin : BaseComponent, IParameterDComponent
    {
        /// <summary>
        /// Maps an item name to its text box; a repeated name keeps only the last box.
        /// </summary>
        private readonly Dictionary<string, Control> controlDic = new Dictionary<string, Control>();

        private const int editorLength = 460;
        private int columnIndex = 1;
        /// <summary>
        /// Vertical step in pixels between rows.
        /// </summary>
        private readonly int bottomSpace = 25;
        private bool initShield = false;
        private TextBoxComponent parComp = null;
        private bool startVis = false;
        private System.ComponentModel.IContainer components = null;
        private PanelEx mainPanel;

        public PanelEx MainPanel
        {
            get { return mainPanel; }
            set { mainPanel = value; }
        }

        #region Constructors
        public TextBoxComponentWin()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The item must be a TextBoxComponent, since the subscription on the next line uses it
        /// without a null check.
        /// </summary>
        public TextBoxComponentWin(BaseDComponent item)
        {
            InitializeComponent();
            parComp = item as TextBoxComponent;
            parComp.PropertyChanged += new PropertyChangedEventHandler(parComp_PropertyChanged);
            VisualizeItem();
        }
        #endregion

        #region Method
        /// <summary>
        /// Builds parameter values from the editors in controlDic, keyed by parameter name; an
        /// editor whose Tag holds no ParameterItem (a TextDComponent) gives its text unchanged.
        /// </summary>
        public Dictionary<string, string> GetParameters()
        {
            Dictionary<string, string> pars = new Dictionary<string, string>();
            foreach (string parName in controlDic.Keys)
            {
                Control ctrl = controlDic[parName];
                ParameterItem item = ctrl.Tag as ParameterItem;
                string value = ctrl.Text;

                // DateTime values are formatted from the picker's Value with the invariant
                // culture; with an empty ValueFormat the control text is used as is.
                if (item != null && item.ParameterType == ParameterType.DateTime)
                {
                    DateTimePicker dtp = ctrl as DateTimePicker;
                    if (item.ValueFormat != string.Empty)
                    {
                        value = dtp.Value.ToString(item.ValueFormat, CultureInfo.InvariantCulture);
                    }
                }
                else if (item != null)
                {
                    // Other formats are composite strings with the text as {0}: ValueFormat
                    // "'{0}'" and text abc give 'abc'.
                    if (item.ValueFormat != string.Empty)
                    {
                        value = string.Format(item.ValueFormat, value);
                    }
                }

                pars.Add(parName, value);
            }

            return pars;
        }

        private void parComp_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            VisualizeItem();
        }

        public override void InitControl(IDashboardService dbService, IProjectService ips, IMainService mainService, IFrameworkServiceProvider ifsp, BaseDComponent item)
        {
            base.InitControl(dbService, ips, mainService, ifsp, item);
            parComp = item as TextBoxComponent;
            VisualizeItem();
        }

        #endregion

        #region Event Handler
        private void tb_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Enter acts like the OK button, so both paths end in ids.RefreshAll.
                btnOk_Click(sender, null);
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            ids.RefreshAll();
        }

        
        #endregion

        protected override void _VisualizeItem(bool designMode)
        {
            this.CanVisualize = false;

            int nLeft = 5;
            int nTop = 5;
            // Text boxes start at half the control width minus 10 pixels; labels are a fixed 70 by
            // 23 pixels.
            int eWidth = this.Width / 2 - 10;

            foreach (TextDComponent tc in parComp.Items)
            {
                // Items without a name get no row and no entry in controlDic.
                if (tc.Name == string.Empty)
                {
                    continue;
                }

                // The editor starts 10 pixels to the right of the 70-pixel label column.
                int eLeft = nLeft + 70 + 10;

                LabelX label = new LabelX();
                label.Text = tc.Name.TrimStart('@') + ":";
                label.Size = new System.Drawing.Size(70, 23);
                label.Location = new System.Drawing.Point(nLeft, nTop);

                this.mainPanel.Controls.Add(label);

                // Shrinks eWidth when the row would overrun the control. Example: Width 300 gives
                // eWidth 140 and eLeft 85; 85 + 70 + 140 + 10 = 305 exceeds 300, so eWidth becomes
                // 140 - 10 - 5 = 125. At Width 310 the sum is exactly 310 and nothing changes. The
                // reduced width carries over to later rows.
                if (eLeft + 70 + eWidth + 10 > this.Width)
                {
                    eWidth = eWidth - 10 - ((eLeft + 70 + eWidth + 10) - this.Width);
                }

                TextBoxX tb = new TextBoxX();
                // Tag holds the text item itself, which GetParameters reads back as a
                // ParameterItem.
                tb.Tag = tc;
                tb.Border.Class = "TextBoxBorder";
                tb.KeyDown += new KeyEventHandler(tb_KeyDown);
                tb.Border.CornerType = eCornerType.Square;
                tb.Location = new System.Drawing.Point(eLeft, nTop);
                tb.Size = new System.Drawing.Size(eWidth, 23);

                this.mainPanel.Controls.Add(tb);
                controlDic[tc.Name] = tb;

                nTop += bottomSpace;
            }
        }

        private void ParameterComponent_Resize(object sender, EventArgs e)
        {
           
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.mainPanel = new PanelEx();
            this.SuspendLayout();
            // 
            // mainPanel
            // 
            this.mainPanel.CanvasColor = System.Drawing.SystemColors.Control;
            this.mainPanel.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
            this.mainPanel.DisabledBackColor = System.Drawing.Color.Empty;
            this.mainPanel.Dock = DockStyle.Fill;
            this.mainPanel.Location = new System.Drawing.Point(0, 0);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Size = new System.Drawing.Size(310, 141);
            this.mainPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.mainPanel.Style.BackColor1.ColorSchemePart = eColorSchemePart.PanelBackground;
            this.mainPanel.Style.BackColor2.ColorSchemePart = eColorSchemePart.PanelBackground2;
            this.mainPanel.Style.Border = eBorderType.SingleLine;
            this.mainPanel.Style.ForeColor.ColorSchemePart = eColorSchemePart.PanelText;
            this.mainPanel.Style.GradientAngle = 90;
            this.mainPanel.TabIndex = 0;
            // 
            // TextBoxComponentWin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.mainPanel);
            this.Name = "TextPackageComponentWin";
            this.Size = new System.Drawing.Size(310, 141);
            this.Resize += new EventHandler(this.ParameterComponent_Resize);
            this.ResumeLayout(false);
        }
    }

    public class TextBoxComponentDesigner : System.Windows.Forms.Design.ControlDesigner
    {
        public override void Initialize(IComponent comp)
        {
            base.Initialize(comp);
            TextBoxComponentWin control = (TextBoxComponentWin)comp;

            // Exposes the inner panel to the designer under the name MainPanel.
            EnableDesignMode(control.MainPanel, "MainPanel");
        }

    }
}
