/*
 * Builds one input row in mainGrid for each named item of a ParameterDComponent, with a label in
 * column 0 and an editor in column 1, and appends the OK button on a last row. Each editor is
 * stored in controlDic under the item's Id and carries the item in its Tag, which GetParameters
 * later uses to format each value and to fall back to defaults. Pressing OK or Enter refreshes the
 * dashboard through ids while rebuilding is blocked, and any property change of the component
 * otherwise rebuilds every row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Input;
using System.Drawing.Design;
using Cymevio.Dashboard.Core;
using Cymevio.Dashboard.Core.Parameters;
using Cymevio.Dashboard.Core.Data;
using System.Windows;
using Cymevio.Business.Framework;
using Cymevio.Framework.Services;
using Cymevio.Common.Framework.Services;

namespace Cymevio.Dashboard.Controls.Visualizers
{
    /// <summary>
    /// Interaction logic for ParameterComponentWpf.xaml
    /// </summary>
    [System.ComponentModel.Designer(typeof(ParameterComponentDesigner))]
    public partial class ParameterComponentWpf : BaseComponentWpf, IParameterDComponent
    {
        readonly int bottomSpace = 30;
        /// <summary>
        /// Maps each parameter Id to its editor; it is refilled on every rebuild and is the only
        /// source GetParameters reads, so its keys are ids, not display names.
        /// </summary>
        Dictionary<string, Control> controlDic = new Dictionary<string, Control>();
        const int editorLength = 460;
        /// <summary>
        /// While false, _VisualizeItem returns at once; btnOk_Click keeps it false during the
        /// refresh so no rebuild can replace the editors, which would reset them to defaults.
        /// </summary>
        bool _CanVisualize = true;

        //Access to the Parameter database conponent 
        ParameterDComponent parComp = null;

        public ParameterComponentWpf()
        {
            InitializeComponent();
            CanTransform = true;
        }

        /// <summary>
        /// The item must be a ParameterDComponent: any other type leaves parComp null and the
        /// subscription below throws.
        /// </summary>
        public ParameterComponentWpf(BaseDComponent item)
        {
            InitializeComponent();
            CanTransform = true;
            parComp = item as ParameterDComponent;
            parComp.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(parComp_PropertyChanged);
            VisualizeItem();
        }

        /// <summary>
        /// Get the name – value pairs of the parameter for this parameter component
        /// </summary>
        /// <returns>Parameter name-value pairs</returns>
        public Dictionary<string, string> GetParameters()
        {
            //Get the available parameters
            Dictionary<string, string> paramerDic = new Dictionary<string, string>();
            foreach (string paramName in controlDic.Keys)
            {
                Control ctrl = controlDic[paramName];
                // The Tag holds the ParameterItem set when the editor was built.
                ParameterItem pi = ctrl.Tag as ParameterItem;

                string val = string.Empty;
                if (ctrl is TextBox)
                {
                    val = (ctrl as TextBox).Text;
                    // A non-empty ValueFormat wraps the text, e.g. format "'{0}'" turns abc into
                    // 'abc'; blank text becomes '' and so skips the default fallback.
                    if (pi.ValueFormat != string.Empty)
                        val = string.Format(pi.ValueFormat, val);
                }
                else if (ctrl is DatePicker)
                {
                    DatePicker dtp = ctrl as DatePicker;
                    val = dtp.Text;
                    // The format is applied with the invariant culture only when a date is
                    // selected; otherwise the picker's displayed text is kept.
                    if (pi.ValueFormat != string.Empty && dtp.SelectedDate.HasValue)
                        val = dtp.SelectedDate.Value.ToString(pi.ValueFormat, System.Globalization.CultureInfo.InvariantCulture);
                }

                // An empty value falls back to the DefaultValue of the item with the same Name; if
                // none matches, the empty string is returned.
                if (val == string.Empty)
                {
                    foreach (ParameterItem parItem in parComp.Items)
                    {
                        if (parItem.Name.Equals(pi.Name))
                        {
                            val = parItem.DefaultValue;
                            break;
                        }
                    }
                }

                //Remove the "@" sign before parameter name
                string parName = paramName.TrimStart(new char[] { '@' });
                // Ids are stored without leading '@', so @from becomes from; two ids differing
                // only by leading '@' make Add throw.
                paramerDic.Add(parName, val);
            }
            return paramerDic;
        }

        /// <summary>
        /// Rebuilds all editors, which discards typed values, unless a refresh is in progress.
        /// </summary>
        private void parComp_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            VisualizeItem();
        }

        /// <summary>
        /// Unlike the item constructor, this does not subscribe to property changes, so later
        /// changes do not rebuild the rows.
        /// </summary>
        public override void InitControl(IDashboardService dbService, IProjectService ips, IMainService mainService,
            IFrameworkServiceProvider ifsp, BaseDComponent item)
        {
            base.InitControl(dbService, ips, mainService, ifsp, item);

            parComp = item as ParameterDComponent;
            VisualizeItem();
        }

        private void tb_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                // Enter acts like the OK button; btnOk_Click does not read the null event args.
                btnOk_Click(sender, null);
            }
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            _CanVisualize = false;
            // When ids is null, OK does nothing.
            if (ids != null)
                ids.RefreshAll();
            _CanVisualize = true;
        }

        protected override void _VisualizeItem(bool designMode)
        {
            if (!_CanVisualize)
                return;

            // Clearing the dictionary, rows and children makes a rebuild replace earlier editors
            // instead of adding to them; btnOK is removed too and added back at the end.
            controlDic.Clear();
            mainGrid.RowDefinitions.Clear();

            mainGrid.Children.Clear();

            int columnShift = 10;
            int bottomShift = 10;

            double halfWidth = this.Width / 2;

            this.mainGrid.RowDefinitions.Clear();

            foreach (ParameterItem parItem in this.parComp.Items)
            {
                // Items with an empty name get no row or editor, so GetParameters never returns
                // them.
                if (parItem.Name == string.Empty)
                    continue;
                //now add to the grid
                RowDefinition rd = new RowDefinition();
                rd.Height = new GridLength(25, GridUnitType.Pixel);
                this.mainGrid.RowDefinitions.Add(rd);

                var wpfLabel = new System.Windows.Controls.Label();
                wpfLabel.Content = parItem.Name.TrimStart(new char[] { '@' }) + ":";
                wpfLabel.Padding = new System.Windows.Thickness(-1);
                wpfLabel.Margin = new System.Windows.Thickness(1);

                mainGrid.Children.Add(wpfLabel);
                // The row just added is the last one, so Count - 1 puts the label and editor on
                // it.
                Grid.SetRow(wpfLabel, mainGrid.RowDefinitions.Count - 1);
                Grid.SetColumn(wpfLabel, 0);


                // Number and TextOpt share a plain text box prefilled with the default; a type
                // matched by none of the branches gets only its label.
                if (parItem.ParameterType == ParameterType.Number || parItem.ParameterType == ParameterType.TextOpt)
                {
                    TextBox ctrl = new System.Windows.Controls.TextBox();
                    ctrl.Tag = parItem;
                    ctrl.KeyDown += new KeyEventHandler(tb_KeyDown);
                    ctrl.VerticalAlignment = VerticalAlignment.Center;
                    ctrl.Height = 22;
                    ctrl.Text = parItem.DefaultValue;
                    ctrl.Margin = new System.Windows.Thickness(1);

                    mainGrid.Children.Add(ctrl);
                    Grid.SetRow(ctrl, mainGrid.RowDefinitions.Count - 1);
                    Grid.SetColumn(ctrl, 1);
                    // Add throws if two items share an Id.
                    controlDic.Add(parItem.Id, ctrl);
                }
                else if (parItem.ParameterType == ParameterType.DateTime)
                {
                    DatePicker dp = new DatePicker();
                    dp.Tag = parItem;
                    dp.Margin = new Thickness(2);
                    // A ValueFormat only switches the picker to short display; the format itself
                    // is applied in GetParameters.
                    if (parItem.ValueFormat != string.Empty)
                        dp.SelectedDateFormat = DatePickerFormat.Short;

                    // Convert.ToDateTime parses with the current culture and throws on text it
                    // cannot read.
                    if (parItem.DefaultValue != string.Empty)
                        dp.SelectedDate = Convert.ToDateTime(parItem.DefaultValue);

                    mainGrid.Children.Add(dp);
                    Grid.SetRow(dp, mainGrid.RowDefinitions.Count - 1);
                    Grid.SetColumn(dp, 1);
                    controlDic.Add(parItem.Id, dp);
                }
                else if (parItem.ParameterType == ParameterType.Date)
                {
                    DatePicker dp = new DatePicker();
                    dp.Tag = parItem;
                    dp.Margin = new Thickness(2);
                    dp.SelectedDateFormat = DatePickerFormat.Short;
                    if (parItem.DefaultValue != string.Empty)
                        dp.SelectedDate = Convert.ToDateTime(parItem.DefaultValue);
                    else
                        dp.SelectedDate = DateTime.Now;

                    mainGrid.Children.Add(dp);
                    Grid.SetRow(dp, mainGrid.RowDefinitions.Count - 1);
                    Grid.SetColumn(dp, 1);
                    controlDic.Add(parItem.Id, dp);
                }
                else if (parItem.ParameterType == ParameterType.Time)
                {
                    // Time parameters also use a DatePicker, left at its default display format.
                    DatePicker tpc = new DatePicker();
                    tpc.Tag = parItem;
                    tpc.Margin = new Thickness(2);
                    if (parItem.DefaultValue != string.Empty)
                        tpc.SelectedDate = Convert.ToDateTime(parItem.DefaultValue);

                    mainGrid.Children.Add(tpc);
                    Grid.SetRow(tpc, mainGrid.RowDefinitions.Count - 1);
                    Grid.SetColumn(tpc, 1);
                    controlDic.Add(parItem.Id, tpc);
                }
                bottomShift += bottomSpace;

            }
            //add buttom
            RowDefinition buttonRow = new RowDefinition();
            buttonRow.Height = new GridLength(25, GridUnitType.Pixel);
            this.mainGrid.RowDefinitions.Add(buttonRow);

            // btnOK goes on the extra last row, in the editor column, below every parameter.
            Grid.SetRow(btnOK, mainGrid.RowDefinitions.Count - 1);
            Grid.SetColumn(btnOK, 1);
            this.mainGrid.Children.Add(btnOK);

            return;

        }
    }
}
