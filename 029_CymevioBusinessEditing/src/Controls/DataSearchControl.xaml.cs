/*
 * Shows an HTML search form in a WPF web browser and hands the entered criteria to the editor GUI
 * service. InitData must run before a search: it stores the table, row and service and loads the
 * given page. A search click reads the page's input, select and textarea elements through the
 * helper, then calls SearchDataOnDb with the table, the row and the page's current markup.
 */
using mshtml;
using Cymevio.Business.Editing.Data;
using Cymevio.Common.Framework;
using Cymevio.Framework.Services;
using System.Data;
using System.Windows;
using System.Windows.Controls;


namespace Cymevio.Business.Editing.Controls
{
    /// <summary>
    /// Interaction logic for DataSearchControl.xaml
    /// </summary>
    public partial class DataSearchControl : UserControl
    {
        DataTable dt;
        DataRow drow;
        IEditorGuiService ideservice;
        private DataEditorHelper editorHelper = new DataEditorHelper();
        public DataSearchControl()
        {
            InitializeComponent();
        }
        public void InitData(IMainService mainService, IEditorGuiService ideservice, DataTable dt, DataRow drow, string scontent)
        {
            this.drow = drow;
            this.dt = dt;
            this.ideservice = ideservice;
            
            this.btnSearch.Content = ((ILocalizationProvider)mainService).Localize("Commands", "Search", "Search");

            this.webBrowser.NavigateToString(scontent);

        }
        private void SearchDb_Click(object sender, RoutedEventArgs e)
        {
            IHTMLDocument3 doc = (IHTMLDocument3)webBrowser.Document;
            editorHelper.GetValuesFromElement(doc, this.dt, this.drow, "input");
            editorHelper.GetValuesFromElement(doc, this.dt, this.drow, "select");
            editorHelper.GetValuesFromElement(doc, this.dt, this.drow, "textarea");
            this.ideservice.SearchDataOnDb(this.dt, this.drow, doc.documentElement.outerHTML);
        }
    }
}
