/*
 * Shows a TextBoxDComponent in WPF as a grid of stacked TextLabelComponentWpf rows, one per text
 * item, each taking an equal share of the height. InitControl stores the item, and _VisualizeItem
 * rebuilds the rows from it on each call, initializing and visualizing every child label with this
 * component's services. The key handler turns Enter into the OK handler, which refreshes the
 * dashboard when a dashboard service is present.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Cymevio.Common.Framework.Services;
using Cymevio.Base.Controls.Wpf;
using Cymevio.Business.Framework;
using Cymevio.Framework.Services;

using Cymevio.Dashboard.Core;
using Cymevio.Dashboard.Core.Data;
using System.Windows.Markup;

namespace Cymevio.Dashboard.Controls.Visualizers
{
    [System.ComponentModel.Designer(typeof(ParameterComponentDesigner))]
    public partial class TextBoxComponentWpf : BaseComponentWpf
    {
        

        private readonly Dictionary<string, Control> controlDic = new Dictionary<string, Control>();

        private const int editorLength = 460;
        private int columnIndex = 1;
        private readonly int bottomSpace = 30;
        private bool initShield = false;
        private TextBoxDComponent tboxComp = null;

        #region Constructors
        public TextBoxComponentWpf()
        {
            InitializeComponent();
            CanTransform = true;
        }

       

        private void parComp_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            VisualizeItem();
        }

        public override void InitControl(IDashboardService dbService, IProjectService ips, IMainService mainService, IFrameworkServiceProvider ifsp, BaseDComponent item)
        {
            base.InitControl(dbService, ips, mainService, ifsp, item);
            // Must be a TextBoxDComponent; otherwise tboxComp is null and _VisualizeItem fails on
            // its Items.
            tboxComp = item as TextBoxDComponent;
        }

        #endregion

        #region Event Handler
        private void tb_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                btnOk_Click(sender, null);
            }
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // Without a dashboard service nothing is refreshed.
            if (ids != null)
            {
                ids.RefreshAll();
            }
          
        }
        

        #endregion

        protected override void _VisualizeItem(bool designMode)
        {
            // Rows and child labels from earlier calls are reset on every call.
            this.mainGrid.RowDefinitions.Clear();
            // Walks backwards so RemoveAt does not shift children still to be checked; other child
            // types stay in the grid.
            for (int i = this.mainGrid.Children.Count - 1; i >= 0; i--)
            {
                if (this.mainGrid.Children[i] is TextLabelComponentWpf)
                {
                    this.mainGrid.Children.RemoveAt(i);
                }
            }

            if (tboxComp.Items.Count == 0)
            {
                return;
            }

            // Integer division: 3 items give 33. Every row gets the same star value, so rows split
            // the height equally whatever the rounding.
            double pc = 100 / (tboxComp.Items.Count);

            foreach (TextDComponent tc in tboxComp.Items)
            {
                RowDefinition r = new RowDefinition();
                r.Height = new GridLength(pc,GridUnitType.Star);
                this.mainGrid.RowDefinitions.Add(r);

                TextLabelComponentWpf label = new TextLabelComponentWpf(tc);
                // Each label receives this component's services, its comp and the current
                // DesignMode before VisualizeItem renders it.
                label.InitControl(ids, ips, mainService, ifsp, comp);
                label.VerticalAlignment = VerticalAlignment.Stretch;
                label.HorizontalAlignment = HorizontalAlignment.Stretch;

                label.DesignMode = DesignMode;
                label.VisualizeItem();

                mainGrid.Children.Add(label);

                // The label goes into the row just added, in column 0.
                Grid.SetRow(label, mainGrid.RowDefinitions.Count-1);
                Grid.SetColumn(label, 0);

            }
        }
    }
}
