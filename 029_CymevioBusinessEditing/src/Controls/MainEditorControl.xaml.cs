/*
 * A WPF control that hosts the data list and serves as its IEditorGuiService. Init must be called
 * first. It creates an EntityEditorManager tied to the provider, table and database object, plus a
 * renderer, and generates any missing search, edit or item view from the table. It then
 * initialises the list, passing itself as the GUI service. ViewItem renders the item view into a
 * dialog, and SearchDataOnDb runs the manager's search and hands the resulting table to the list.
 * EditData, SearchData and the print handler have empty bodies.
 */
using Cymevio.Business.Editing.Data;
using Cymevio.Business.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Provider;
using Cymevio.Framework.Services;
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;

namespace Cymevio.Business.Editing.Controls
{
    public partial class MainEditorControl : UserControl, IEditorGuiService
    {
        EntityEditorManager eeman;
        Cymevio.Business.Editing.Data.EntitiyDataRenderer renderer;

        IMainService mainService;
        DatabaseProvider provider;

        Cymevio.Database.Objects.DbTable dbo;

        Cymevio.Business.Editing.Data.NEntityEditor deform;

        DataTable dt;

        public MainEditorControl()
        {
            InitializeComponent();
            
        }

        public void Init(IMainService mainService, IMessageService ims, IProjectService ips, DatabaseProvider provider, Cymevio.Database.Objects.DbTable dbo, DataTable dt, NEntityEditor deform)
        {
            this.dt = dt;
            this.dbo = dbo;
            this.provider = provider;
            this.deform = deform;
            this.mainService = mainService;
            eeman = new EntityEditorManager(mainService, null);
            eeman.Init(provider, dt, dbo);
            renderer = new EntitiyDataRenderer(mainService);

            // Empty views are generated and stored on the editor definition, which the list
            // control later reads. The search and edit views are both built by BuildEditorForm.
            if (string.IsNullOrEmpty(deform.SearchView))
                deform.SearchView = HtmlViewFactory.BuildEditorForm(dt);

            if (string.IsNullOrEmpty(deform.EditView))
                deform.EditView = HtmlViewFactory.BuildEditorForm(dt);

            if (string.IsNullOrEmpty(deform.ItemView))
               deform.ItemView = HtmlViewFactory.BuildItemViewForm(dt);


           // Passing this as the IEditorGuiService routes the list's view requests back to
           // ViewItem in this control.
           dataListViewCtrl.InitData(mainService, ims, ips, this, eeman, dt, deform);


            

        }

        public void ViewItem(DataTable dt, DataRow drow, string itemView)
        {

            try
            {
                // Renders from deform.ItemView together with the manager's Data and DataClone, and
                // ignores the itemView argument. Render errors are shown in a message box.
                string eviewform = renderer.SetViewData(eeman.Data, eeman.DataClone, drow, deform.ItemView);
                DataViewDialog dvd = new DataViewDialog("View");
                dvd.InitData(mainService, eviewform);
                dvd.ShowDialog();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        public void EditData(DataTable dt, DataRow drow, bool edit)
        {

        }

        public void SearchData(DataTable dt, DataRow drow)
        {

        }

        public void SearchDataOnDb(DataTable parentdt, DataRow drow, string searchContent)
        {

            try
            {
                // The search result replaces the list's table through UpdateData, and failures are
                // shown in a message box.
                DataTable dtdata = eeman.SearchData(parentdt, drow, searchContent);
                dataListViewCtrl.UpdateData(dtdata);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }



        private void btnItemPrint_Click(object sender, RoutedEventArgs e)
        {

        }
    }
}
