using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms.Design;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents.Editors;
using Cymevio.Common.Collection;
using Cymevio.Dashboard.Core.Parameters;
using Cymevio.Dashboard.Core;
using Cymevio.Dashboard.Core.Components;
using Cymevio.Dashboard.Core.Data;
using Cymevio.Dashboard.Core.Logic;
using Cymevio.Framework.Services;

namespace Cymevio.Business.App.Win.Visualizers
{
    /// <summary>
    /// Class for viewing and setting parameters
    /// </summary>
    [Designer(typeof(ParameterComponentDesigner))]
    public partial class ParameterComponent : BaseVisualizer, IParameterDComponent
    {
        #region Private Fields
        //Distance from the bottom of the visualizer to the first parameter panel
        private readonly int bottomSpace = 30;
        //Collection of graphical controls represting the parameter
        private readonly Dictionary<string, Control> controlDic = new Dictionary<string, Control>();
        /// <summary>
        /// These two fields are not read by any code in this class.
        /// </summary>
        private int columnIndex = 1;
        private const int editorLength = 460;
        //Indicates whether to iniaitlise new parametar control or not (if user is in the course of changin values)
        private bool initShield = false;
        //Indicates if the vis is loaded first time or not (component is derived from BaseVisiualizer)
        private bool startVis = false;
        //Represents the item
        private ParameterDComponent parComp;

        private System.ComponentModel.IContainer components = null;

        #endregion Private Fields

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public ParameterComponent()
        {
            // Designer constructor; parComp stays null, so visualizing must wait until InitControl
            // has supplied an item.
            InitializeComponent();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="item">Parameter component to load</param>
        public ParameterComponent(BaseDComponent item)
        {
            // A non-ParameterDComponent item leaves parComp null, and the subscription on the next
            // line throws.
            InitializeComponent();
            //Loading and initializing the component
            parComp = item as ParameterDComponent;
            //Subscribing to the event for updating parameter on design changes
            parComp.PropertyChanged += parComp_PropertyChanged;
            //Displaying data
            VisualizeItem();
        }

        #endregion Constructors

        #region Public methods
        /// <summary>
        /// Gets the parameters (named key-value pairs)
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, string> GetParameters()
        {
            // Produces one entry per created control, keyed by the parameter name as given,
            // including any leading '@'.
            Control c;
            ParameterItem item;
            string val;
            var dic = new Dictionary<string, string>();
            //Getting parametars from graphical control
            foreach (var key in controlDic.Keys)
            {
                //Getting control from dictionary
                c = controlDic[key];
                //Getting parameter item from tag
                item = c.Tag as ParameterItem;
                //Getting text
                val = c.Text;
                //Getting value from specific controls
                if (item.ParameterType == ParameterType.Date || item.ParameterType == ParameterType.DateTime || item.ParameterType == ParameterType.Time)
                {
                    // Date, DateTime and Time parameters are read from the picker value; other
                    // controls fall through to c.Text formatted by string.Format below.
                    var dp = c as DateTimePicker;
                    // The format is applied with the invariant culture, so a value such as
                    // 05.03.2024 does not depend on the machine's regional settings.
                    if (item.ValueFormat != string.Empty)
                        val = dp.Value.ToString(item.ValueFormat, CultureInfo.InvariantCulture);
                }
                else
                {
                    // ValueFormat works as a composite format here, for example "'{0}'" turns abc
                    // into 'abc'; a format without {0} drops the entered value.
                    if (item.ValueFormat != string.Empty)
                        val = string.Format(item.ValueFormat, val);
                }
                //Putting to dictionary
                dic.Add(key, val);
            }
            return dic;
        }

        #endregion Public methods

        #region Event Handlers

        //Re-visualizes the component when property has changed on its design
        private void parComp_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Redraws the editors whenever the design properties change.
            VisualizeItem();
        }

        #endregion Event Handlers

        #region Overrides

        //Initializes control
        public override void InitControl(IDashboardService dbService, IProjectService ips, IFrameworkServiceProvider ifsp, BaseDComponent item)
        {
            base.InitControl(dbService, ips, ifsp, item);
            //Loading and initializing the component
            parComp = item as ParameterDComponent;
            //Displaying data
            VisualizeItem();
        }

        /// <summary>
        /// Enter in a text or number box behaves like pressing OK; the null event args are never
        /// read by btnOk_Click.
        /// </summary>
        private void tb_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                btnOk_Click(sender, null);
        }
        /// <summary>
        /// Refreshes every component on the dashboard, not only the ones that use these parameters.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            //user initiated refresh
            ids.RefreshAll();
        }

        /// <summary>
        /// Loads parameters
        /// </summary>
        /// <param name="designMode">Indicates the if in design mode or run mode
        /// (parameter only affects resolving in design mode - even there is no data in
        /// the db)
        /// </param>
        protected override void _VisualizeItem(bool designMode)
        {
            // Each call adds a new label and editor to mainPanel and adds each name again to
            // controlDic, so a second pass over the same parameters throws on the duplicate key.
            CanVisualize = false;
            // Layout: each row is 30 px below the previous one, starting at 10; the label is 80 px
            // wide and the editor starts at 5 + 80 + 20 = 105, half the component's width across.
            int myLeft = 5;
            int myTop = 10;
            int textBoxlength = this.Width / 2;

            //Foreach parameter in parameter component generat label and control
            foreach (var param in parComp.Items)
            {
                //If parameter name is empty than continue
                if (param.Name == string.Empty)
                    continue;

                // The 20 px gap keeps the editor clear of the 80 px label.
                int controlLeft = myLeft + 80 + 20;

                //Create label
                LabelX label = new LabelX();
                // A name such as @StartDate is shown as "StartDate:".
                label.Text = param.Name.TrimStart('@') + ":";
                label.Size = new Size(80, 23);
                label.Location = new Point(myLeft, myTop);
                this.mainPanel.Controls.Add(label);

                if (param.ParameterType == ParameterType.String)
                {
                    TextBoxX textBox = new TextBoxX();
                    textBox.Tag = param;
                    textBox.Border.Class = "TextBoxBorder";
                    textBox.KeyDown += tb_KeyDown;
                    textBox.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;

                    textBox.Location = new Point(controlLeft, myTop);
                    textBox.Size = new Size(textBoxlength, 23);
                    // A null default becomes an empty text box.
                    textBox.Text = param.DefaultValue == null ? "" : param.DefaultValue;
                    this.mainPanel.Controls.Add(textBox);

                    controlDic.Add(param.Name, textBox);
                }
                else if (param.ParameterType == ParameterType.DateTime)
                {
                    DateTimePicker dtPickerControl = new DateTimePicker();

                    dtPickerControl.Tag = param;
                    dtPickerControl.Format = DateTimePickerFormat.Custom;
                    // Used when the parameter has no ValueFormat; the HH part is the 24-hour
                    // clock.
                    dtPickerControl.CustomFormat = "dd.MM.yyyy HH:mm:ss";
                    if(param.ValueFormat != string.Empty)
                        dtPickerControl.CustomFormat = param.ValueFormat;
                    // Convert.ToDateTime parses with the current culture, and a default that
                    // cannot be parsed throws and stops the rest of the layout.
                    if (!string.IsNullOrEmpty(param.DefaultValue))
                        dtPickerControl.Value = Convert.ToDateTime(param.DefaultValue);
                    dtPickerControl.Location = new Point(controlLeft, myTop);
                    dtPickerControl.Size = new Size(textBoxlength, 23);
                    this.mainPanel.Controls.Add(dtPickerControl);

                    controlDic.Add(param.Name, dtPickerControl);
                }
                else if (param.ParameterType == ParameterType.Date)
                {
                    DateTimePicker dtPickerControl = new DateTimePicker();

                    dtPickerControl.Tag = param;
                    dtPickerControl.Format = DateTimePickerFormat.Short;
                    if (!string.IsNullOrEmpty(param.DefaultValue))
                        dtPickerControl.Value = Convert.ToDateTime(param.DefaultValue);
                    dtPickerControl.Location = new Point(controlLeft, myTop);
                    dtPickerControl.Size = new Size(textBoxlength, 23);
                    this.mainPanel.Controls.Add(dtPickerControl);

                    controlDic.Add(param.Name, dtPickerControl);
                }
                else if (param.ParameterType == ParameterType.Time)
                {
                    DateTimePicker dtPickerControl = new DateTimePicker();
                    dtPickerControl.Tag = param;
                    // CustomFormat only takes effect when Format is Custom, so with a ValueFormat
                    // the picker is switched to Custom.
                    if (param.ValueFormat != string.Empty)
                    {
                        dtPickerControl.Format = DateTimePickerFormat.Custom;
                        dtPickerControl.CustomFormat = param.ValueFormat;
                    }
                    else
                        dtPickerControl.Format = DateTimePickerFormat.Time;
                    if (!string.IsNullOrEmpty(param.DefaultValue))
                        dtPickerControl.Value = Convert.ToDateTime(param.DefaultValue);
                    dtPickerControl.Location = new Point(controlLeft, myTop);
                    dtPickerControl.Size = new Size(textBoxlength, 23);
                    this.mainPanel.Controls.Add(dtPickerControl);

                    controlDic.Add(param.Name, dtPickerControl);
                }

                else if (param.ParameterType == ParameterType.Numeric)
                {
                    DoubleInput numControl = new DoubleInput();

                    numControl.Tag = param;
                    numControl.KeyDown += tb_KeyDown;
                    numControl.Location = new Point(controlLeft, myTop);
                    numControl.Size = new Size(textBoxlength, 23);
                    if(param.DefaultValue != string.Empty)
                    {
                        // A default that is not a number is ignored and the editor keeps its
                        // initial value.
                        try
                        {
                            numControl.Value = double.Parse(param.DefaultValue);
                        }
                        catch (Exception) { }
                    }
                    this.mainPanel.Controls.Add(numControl);

                    controlDic.Add(param.Name, numControl);
                }

                //Increase top value
                myTop += bottomSpace;
            }
        }

        /// <summary>
        /// Left empty: editor sizes are fixed when they are built and do not follow later resizes.
        /// </summary>
        private void ParameterComponent_Resize(object sender, EventArgs e)
        {
        }
        #endregion Overrides
    }
    /// <summary>
    /// Lets the inner panel be edited on the design surface.
    /// </summary>
    public class ParameterComponentDesigner : ControlDesigner
    {
        public override void Initialize(IComponent comp)
        {
            base.Initialize(comp);
            var item = ((ParameterComponent)comp);
            this.EnableDesignMode(item.MainPanel, "MainPanel");
        }
    }
}
