/*
 * A WPF control that lists the rows of a DataTable in a grid and lets the user view, add, edit,
 * delete and report on them, and show or hide a search panel. InitData must run before any
 * handler. It stores the services, the entity editor manager and the editor definition, prepares
 * the search panel, builds one text column per table column and binds the grid to the table's
 * default view. Viewing is passed back to the IEditorGuiService host, while adding and editing
 * open a DataFormDialog. Deletions are saved through the manager, and reports receive a copy of
 * the selected rows. UpdateData later swaps in another table, such as search results, without
 * rebuilding the columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Editing.Data;
using Cymevio.Business.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Framework.Services;

namespace Cymevio.Business.Editing.Controls
{
    public partial class DataListViewControl : UserControl
    {
        EntityEditorManager eeman = null;
        IEditorGuiService ieditservice;
        DataTable dt;
        IMainService mainService;
        IMessageService ims;

        IProjectService ips;

        /// <summary>
        /// Height given to the search row when the panel opens. Search_Click overwrites it with the
        /// panel's actual height on closing, so reopening restores the last size.
        /// </summary>
        public double SearchHeight = 200;

        NEntityEditor ente = null;

        public DataListViewControl()
        {
            InitializeComponent();
            // The search panel starts hidden: its grid row is collapsed to zero height and the
            // control itself is collapsed.
            firstRow.Height = new GridLength(0);
            dataSearchCtrl.Visibility = Visibility.Collapsed;
        }

        public void InitData(IMainService mainService, IMessageService ims, IProjectService ips, IEditorGuiService ieditservice, EntityEditorManager eeman, DataTable dt, NEntityEditor deform)
        {
            this.ims = ims;
            this.eeman = eeman;
            this.ente = deform;
            this.ips = ips;
            this.mainService = mainService;
            this.ieditservice = ieditservice;
            this.dt = dt;           

            // NewRow builds a row with the table's schema but does not add it to the table. The
            // row goes with the search view to SetEditData and to the search control.
            DataRow drow = dt.NewRow();
            string esearchform = eeman.SetEditData(dt, drow, ente.SearchView);
            dataSearchCtrl.InitData(mainService, ieditservice, dt, drow, esearchform);
            AddColumns(dt);
            // Binding to DefaultView makes each grid item a DataRowView, which the click handlers
            // cast to reach the underlying DataRow.
            dataGrid.ItemsSource = dt.DefaultView;

            InitLocalization();
        }

        void InitLocalization()
        {
            if (mainService == null)
                return;

            lbEdit.Content = mainService.Localize("Commands", "Edit", "Edit");
            lbDelete.Content = mainService.Localize("Commands", "Delete", "Delete");
            lbNew.Content = mainService.Localize("Commands", "New", "New");
            lbSearch.Content = mainService.Localize("Commands", "Find", "Find");
            lbView.Content = mainService.Localize("Commands", "View", "View");
            lbReport.Content = mainService.Localize("Common", "Report", "Report");


        }

        /// <summary>
        /// The columns made in InitData stay in place and bind by column name, so a replacement
        /// table shows correctly only where its column names match. Later view, edit, delete and
        /// report actions use this new table.
        /// </summary>
        public void UpdateData(DataTable dt)
        {
            this.dt = dt;
            dataGrid.ItemsSource = dt.DefaultView;
        }

        /// <summary>
        /// Each column's header and binding path are both the DataColumn's name. DateTime values
        /// are shown as two-digit day, two-digit month and four-digit year, separated by slashes.
        /// </summary>
        private void AddColumns(DataTable dt)
        {
            foreach (DataColumn dc in dt.Columns)
            {
                DataGridTextColumn dgt = new DataGridTextColumn();
                dgt.Header = dc.ColumnName;
                Binding b = new Binding(dc.ColumnName);
                if (dc.DataType == typeof(DateTime))
                {
                    b.StringFormat = "dd/MM/yyyy";
                }
                
                dgt.Binding = b;
                dataGrid.Columns.Add(dgt);


            }

        }

        /// <summary>
        /// A double-click does the same as the View button.
        /// </summary>
        private void dataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ViewItem_Click(sender, e);
        }

        public void ViewItem_Click(object sender, RoutedEventArgs e)
        {
            // Returns when nothing is selected or the selection is not a table row.
            if (!(dataGrid.SelectedItem is DataRowView))
                return;

            DataRowView drowview = (DataRowView)dataGrid.SelectedItem;
            DataRow drow = drowview.Row;

            // Builds the item view from the table's columns on first use and stores it on the
            // editor definition, so later calls reuse it.
            if (string.IsNullOrEmpty(ente.ItemView))
                ente.ItemView = HtmlViewFactory.BuildItemViewForm(dt);
           ieditservice.ViewItem(dt, drow, ente.ItemView);
        }

        private void NewItem_Click(object sender, RoutedEventArgs e)
        {
            // The new row comes from the manager rather than from dt, and the dialog receives
            // false where EditItem_Click passes true.
            DataRow drow = eeman.GetNewRow();
            string eeditform = eeman.SetEditData(dt, drow, ente.EditView);
            DataFormDialog dfd = new DataFormDialog(ente.Name + " - Edit");
            dfd.InitData(mainService, ims, ieditservice, eeman, ente, dt, drow, false, eeditform);
            dfd.ShowDialog();
        }

        private void EditItem_Click(object sender, RoutedEventArgs e)
        {
            if (!(dataGrid.SelectedItem is DataRowView))
                return;

            DataRowView drowview = (DataRowView)dataGrid.SelectedItem;
            DataRow drow = drowview.Row;
            string eeditform = eeman.SetEditData(dt, drow, ente.EditView);

            DataFormDialog dfd = new DataFormDialog(ente.Name + " - Edit");
            dfd.InitData(mainService, ims, ieditservice, eeman, ente, dt, drow, true, eeditform);
            dfd.ShowDialog();
        }

        private void RemoveItem_Click(object sender, RoutedEventArgs e)
        {
            if (dataGrid.SelectedItem == null)
                return;

            MessageBoxResult mrs = MessageBox.Show("Do you really want to delete selected items?", "Question", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes);
            // Only an explicit No cancels the deletion.
            if (mrs == MessageBoxResult.No)
                return;

            try
            {
                // Rows are gathered before any is deleted, because deleting rows shown through the
                // default view can change the grid's SelectedItems while it is being enumerated.
                List<DataRow> drows = new List<DataRow>();
                foreach (var item in dataGrid.SelectedItems)
                {
                    DataRowView drowview = (DataRowView)item;
                    DataRow drow = drowview.Row;
                    drows.Add(drow);

                    
                }

                foreach (var drow in drows)
                {
                    // Delete removes rows that were only added and marks the others as deleted.
                    // SaveDataTable then runs once for the whole batch.
                    drow.Delete();
                }
                eeman.SaveDataTable(dt);

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }




        private void Search_Click(object sender, RoutedEventArgs e)
        {
            if(dataSearchCtrl.Visibility == Visibility.Collapsed)
            {
                firstRow.Height = new GridLength(SearchHeight);
                dataSearchCtrl.Visibility = Visibility.Visible;
            }
            else
            {
                // Records the panel's current height before collapsing it so the next opening can
                // restore it.
                SearchHeight = dataSearchCtrl.ActualHeight;
                firstRow.Height = new GridLength(0);
                dataSearchCtrl.Visibility = Visibility.Collapsed;
            }
        }

        private void Report_Click(object sender, RoutedEventArgs e)
        {
            if (dataGrid.SelectedItems.Count == 0)
                return;

            // Clone copies only the schema. ImportRow then copies each selected row with its
            // values, leaving the grid's table unchanged.
            DataTable objdt = dt.Clone();

            foreach (var item in dataGrid.SelectedItems)
            {
                DataRowView drowview = (DataRowView)item;
                DataRow drow = drowview.Row;
                objdt.ImportRow(drow);
            }

            try
            {

                // The report receives a DataSet named after the source table that holds only the
                // copied rows.
                DataSet ds = new DataSet(dt.TableName);
                ds.Tables.Add(objdt);



                List<DataSet> ldts = new List<DataSet>();
                ldts.Add(ds);


                ItemSelectionWindow isw = new ItemSelectionWindow("Reports");
                isw.Init(mainService, ips, "Reports", "");


                // The chosen report item runs only when the selection dialog returns true. It
                // receives a list holding the single DataSet.
                if (isw.ShowDialog() == true)
                {
                    ProjectItem pi = isw.SelectedItem;

                    mainService.ExecuteItem(pi, ldts);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }



        }

        /// <summary>
        /// Gives automatically generated DateTime columns the same day/month/year format that
        /// AddColumns uses.
        /// </summary>
        private void dataGrid_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            if(e.PropertyType == typeof(DateTime))
             (e.Column as DataGridTextColumn).Binding.StringFormat = "dd/MM/yyyy";

        }
    }
}
