/*
 * Builds a parameter entry form from a ParameterDComponent: _VisualizeItem walks the component's
 * parameter items and, for each named one, adds a label and a typed input control to mainPanel and
 * records the control by parameter Id in controlDic. GetParameters later reads those controls back
 * into Id-to-text pairs, applying each item's ValueFormat. Pressing Return in a text box or
 * clicking OK calls RefreshAll on ids.
 */
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using Cymevio.Dashboard.Core;
using Cymevio.Dashboard.Core.Data;
using Cymevio.Dashboard.Core.Parameters;
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Cymevio.Business.Framework;
using Cymevio.Dashboard.Core.Logic;
using System.Drawing;
using System.Collections.Generic;
using System.Globalization;



namespace Cymevio.Dashboard.Controls.Visualizers
{
    [System.ComponentModel.Designer(typeof(ParameterComponentDesigner))]

    public class ParameterComponentWin : BaseComponent, Cymevio.Dashboard.Core.IParameterDComponent
    {
        const int editorLength = 460;
                
        readonly int bottomSpace = 25;
        bool initShield = false;

        /// <summary>
        /// Maps each parameter Id to the input control made for it; filled by _VisualizeItem and
        /// read by GetParameters, and each control's Tag holds its ParameterItem.
        /// </summary>
        readonly Dictionary<string, Control> controlDic = new Dictionary<string, Control>();

        private ParameterDComponent parComp;
        private int columnIndex = 1;
        private bool startVis;

        private System.ComponentModel.IContainer components;
        private DevComponents.DotNetBar.PanelEx mainPanel;
        private DevComponents.DotNetBar.ButtonX btnOK2;

        public ParameterComponentWin()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The item must be a ParameterDComponent, since the result of the as-cast is dereferenced
        /// straight away; after that, any property change on it rebuilds the form through
        /// VisualizeItem.
        /// </summary>
        public ParameterComponentWin(BaseDComponent item) : this()
        {

            parComp = item as ParameterDComponent;
            parComp.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(parComp_PropertyChanged);
            VisualizeItem();
        }

        /// <summary>
        /// Returns parameter Id to value text. Date pickers with a ValueFormat give their value
        /// formatted with the invariant culture; DateTime and Time pickers give their displayed
        /// text, which already follows any ValueFormat set as CustomFormat; other types with a
        /// ValueFormat run it as a composite format, so "'{0}'" turns abc into 'abc'.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, string> GetParameters()
        {
            var l = new System.Collections.Generic.Dictionary<string, string>();
            foreach (var s in controlDic.Keys)
            {
                Control c = controlDic[s];
                var pitem = c.Tag as ParameterItem;
                var t = c.Text;


                if (pitem.ParameterType == ParameterType.Date)
                {
                    var d = c as DateTimePicker;
                    if (pitem.ValueFormat != string.Empty)
                    {
                        t = d.Value.ToString(pitem.ValueFormat, CultureInfo.InvariantCulture);
                    }
                }
                else if (pitem.ValueFormat != string.Empty && pitem.ParameterType != ParameterType.DateTime && pitem.ParameterType != ParameterType.Time)
                {
                    t = string.Format(pitem.ValueFormat, t);
                }
                l.Add(s, t);
            }
            return l;
        }


        void parComp_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            VisualizeItem();
        }

        #region Overrides

        /// <summary>
        /// Unlike the constructor that takes an item, this path does not subscribe to
        /// PropertyChanged, so later changes on the component do not rebuild the form.
        /// </summary>
        public override void InitControl(IDashboardService dbService, IProjectService ips, Cymevio.Framework.Services.IMainService mainService, Cymevio.Common.Framework.Services.IFrameworkServiceProvider ifsp, BaseDComponent item)
        {
            base.InitControl(dbService, ips, mainService, ifsp, item);
            parComp = item as ParameterDComponent;

            VisualizeItem();
        }

        /// <summary>
        /// Return in a String or Number text box triggers the same refresh as the OK button;
        /// btnOk_Click never reads the null EventArgs.
        /// </summary>
        void tb_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                btnOk_Click(sender, null);
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            ids.RefreshAll();
        }

        /// <summary>
        /// Lays out one row per named parameter, starting at y 5: a 70-pixel label at x 5, then the
        /// input at x 85, with each row 25 pixels below the last. Controls are appended to
        /// mainPanel and controlDic without clearing either, so parameter Ids must be unique;
        /// Dictionary.Add throws on a repeated key.
        /// </summary>
        protected override void _VisualizeItem(bool designMode)
        {
            CanVisualize = false;
            int x = 5;
            int y = 5;
            // At the designer width of 310, the input width starts at 310 / 2 - 10 = 145.
            int width = this.Width / 2 - 10;


            foreach (ParameterItem var in parComp.Items)
            {
                // Items with an empty Name get no row, no control and no entry in GetParameters.
                if (var.Name != string.Empty)
                {
                    var label = new LabelX();
                    label.Text = var.Name.TrimStart('@') + ":";
                    label.Size = new Size(70, 23);
                    label.Location = new Point(x, y);

                    mainPanel.Controls.Add(label);

                    int controlColumnIndexWidth = x + 70 + 10;

                    // Shrinks the input when the row would overflow. With Width 300, width starts
                    // at 140; 85 + 70 + 140 + 10 = 305 exceeds 300, so width becomes 140 - (10 +
                    // (300 - 305)) = 135, and this reduced width carries over to later rows. At
                    // Width 310 the sum is exactly 310, so nothing changes.
                    if (controlColumnIndexWidth + 70 + width + 10 > this.Width)
                        width -= 10 + ((this.Width - (controlColumnIndexWidth + 70 + width + 10)));


                    // Parameter types other than the five handled here still get a label and move
                    // y down, but get no input control.
                    if (var.ParameterType == ParameterType.String)
                    {
                        var tb = new TextBoxX();
                        tb.Tag = var;
                        tb.Border.Class = "TextBoxBorder";
                        tb.KeyDown += new System.Windows.Forms.KeyEventHandler(tb_KeyDown);
                        tb.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
                        tb.Location = new Point(controlColumnIndexWidth, y);
                        tb.Size = new Size(width, 23);
                        tb.Text = var.DefaultValue;

                        mainPanel.Controls.Add(tb);
                        controlDic.Add(var.Id, tb);
                    }
                    else if (var.ParameterType == ParameterType.DateTime)
                    {
                        var tb = new DateTimePicker();
                        tb.Tag = var;
                        tb.Format = DateTimePickerFormat.Custom;
                        // This pattern applies unless ValueFormat is set; otherwise ValueFormat
                        // drives both the display and the text GetParameters returns.
                        tb.CustomFormat = "dd.MM.yyyy HH:mm:ss";
                        if (var.ValueFormat != string.Empty)
                        {
                            tb.CustomFormat = var.ValueFormat;
                        }
                        if (var.DefaultValue != string.Empty)
                        {
                            // Convert.ToDateTime parses with the current culture and throws
                            // FormatException on a default it cannot parse, which stops the rest
                            // of the layout.
                            tb.Value = Convert.ToDateTime(var.DefaultValue);
                        }
                        tb.Location = new Point(controlColumnIndexWidth, y);
                        tb.Size = new Size(width, 23);

                        mainPanel.Controls.Add(tb);
                        controlDic.Add(var.Id, tb);
                    }
                    else if (var.ParameterType == ParameterType.Date)
                    {
                        var tb = new DateTimePicker();
                        tb.Tag = var;
                        tb.Format = DateTimePickerFormat.Short;

                        if (var.DefaultValue != string.Empty)
                        {
                            tb.Value = Convert.ToDateTime(var.DefaultValue);
                        }
                        tb.Location = new Point(controlColumnIndexWidth, y);
                        tb.Size = new Size(width, 23);

                        mainPanel.Controls.Add(tb);
                        controlDic.Add(var.Id, tb);
                    }
                    else if (var.ParameterType == ParameterType.Time)
                    {
                        var tb = new DateTimePicker();
                        tb.Tag = var;
                        if (var.ValueFormat != string.Empty)
                        {
                            tb.Format = DateTimePickerFormat.Custom;
                            tb.CustomFormat = var.ValueFormat;
                        }
                        else
                        {
                            tb.Format = DateTimePickerFormat.Time;
                        }
                        if (var.DefaultValue != string.Empty)
                        {
                            tb.Value = Convert.ToDateTime(var.DefaultValue);
                        }
                        tb.Location = new Point(controlColumnIndexWidth, y);
                        tb.Size = new Size(width, 23);

                        mainPanel.Controls.Add(tb);
                        controlDic.Add(var.Id, tb);
                    }
                    else if (var.ParameterType == ParameterType.Number)
                    {
                        // Number inputs are plain text boxes, so digits are not enforced; the text
                        // goes through GetParameters unchanged unless a ValueFormat is set.
                        var tb = new TextBoxX();
                        tb.Tag = var;
                        tb.KeyDown += new System.Windows.Forms.KeyEventHandler(tb_KeyDown);
                        tb.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
                        tb.Location = new Point(controlColumnIndexWidth, y);
                        tb.Size = new Size(width, 23);
                        tb.Text = var.DefaultValue;

                        mainPanel.Controls.Add(tb);
                        controlDic.Add(var.Id, tb);
                    }

                    y += bottomSpace;
                }
            }
        }

        #endregion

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

        /// <summary>
        /// Creates mainPanel docked to fill the control, with the OK button anchored bottom-right
        /// inside it and wired to btnOk_Click; parameter rows are added to the same panel later.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainPanel = new DevComponents.DotNetBar.PanelEx();
            this.btnOK2 = new DevComponents.DotNetBar.ButtonX();
            this.mainPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainPanel
            // 
            this.mainPanel.CanvasColor = System.Drawing.SystemColors.Control;
            this.mainPanel.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.mainPanel.Controls.Add(this.btnOK2);
            this.mainPanel.DisabledBackColor = System.Drawing.Color.Empty;
            this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainPanel.Location = new System.Drawing.Point(0, 0);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Size = new System.Drawing.Size(310, 141);
            this.mainPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.mainPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.mainPanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.mainPanel.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.mainPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.mainPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.mainPanel.Style.GradientAngle = 90;
            this.mainPanel.TabIndex = 0;
            // 
            // btnOK2
            // 
            this.btnOK2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnOK2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK2.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnOK2.Image = global::Cymevio.Dashboard.Controls.Properties.Resources.Go;
            this.btnOK2.Location = new System.Drawing.Point(242, 115);
            this.btnOK2.Name = "btnOK2";
            this.btnOK2.Size = new System.Drawing.Size(60, 24);
            this.btnOK2.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnOK2.TabIndex = 0;
            this.btnOK2.Text = "OK";
            this.btnOK2.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // ParameterComponent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.mainPanel);
            this.Name = "ParameterComponentWin";
            this.Size = new System.Drawing.Size(310, 141);
            this.Resize += new System.EventHandler(this.ParameterComponent_Resize);
            this.mainPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        public PanelEx MainPanel
        {
            get { return mainPanel; }
            set { mainPanel = value; }
        }
    }


    public class ParameterComponentDesigner : System.Windows.Forms.Design.ControlDesigner
    {
        /// <summary>
        /// Registers the inner panel as a designable child named MainPanel, so controls can be
        /// dropped onto it in the designer; the cast throws if this designer is attached to any
        /// other type.
        /// </summary>
        public override void Initialize(IComponent comp)
        {
            base.Initialize(comp);
            ParameterComponentWin splitContainer = (ParameterComponentWin)comp;
            this.EnableDesignMode(splitContainer.MainPanel, "MainPanel");
        }
    }

}
