/*
 * Hosts an HTML edit form for one data row in a WPF web browser and writes the form's values back
 * through the entity editor manager. InitData must run first: it stores the table, row, services
 * and edit mode, then loads the page built from the given content with lookup values filled in. A
 * save reads the page's input, select and textarea elements, then either saves the whole table in
 * edit mode or saves the new row with the page markup and switches to edit mode. Starting a new
 * item can save first, stops if that save failed, and otherwise loads a fresh row into the page.
 */
using mshtml;
using Cymevio.Business.Editing.Data;
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Data;
using Cymevio.Common.Framework.Services;
using Cymevio.Framework.Services;
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;

namespace Cymevio.Business.Editing.Controls
{
    /// <summary>
    /// Interaction logic for DataFormControl.xaml
    /// </summary>
    public partial class DataFormControl : UserControl
    {
        DataTable dt;
        DataRow drow;
        IEditorGuiService ideservice;
        EntityEditorManager editorMan;
        NEntityEditor ente;
        IMessageService ims;
        /// <summary>
        /// False while the shown row has not yet been saved; SaveToDb and NewItem_Click both read
        /// and change it.
        /// </summary>
        private bool edit = false;
        /// <summary>
        /// Set by SaveToDb when its last run threw, so NewItem_Click can keep the current row and
        /// page.
        /// </summary>
        private bool saveFailed = false;
        private DataEditorHelper editorHelper = new DataEditorHelper();
        public DataFormControl()
        {
            InitializeComponent();
        }
        public void InitData(IMainService mainService, IMessageService ims, IEditorGuiService ideservice, EntityEditorManager eeman, NEntityEditor ente, DataTable dt, DataRow drow, bool edit, string econtent)
        {
            this.ims = ims;
            this.editorMan = eeman;
            this.edit = edit;
            this.drow = drow;
            this.dt = dt;
            this.ideservice = ideservice;
            this.ente = ente;

            // The cast throws InvalidCastException if mainService does not implement
            // ILocalizationProvider.
            this.lbNewItem.Content = ((ILocalizationProvider)mainService).Localize("Commands", "New", "New");
            this.lbSaveItem.Content = ((ILocalizationProvider)mainService).Localize("Commands", "Save", "Save");
            string scontent = eeman.GetContentWithLookupValues(dt, drow, econtent);
            this.webBrowser.NavigateToString(scontent);
        }
        private void SavetoDb_Click(object sender, RoutedEventArgs e)
        {
            SaveToDb();
        }
        public void SaveToDb()
        {
            saveFailed = false;
            try
            {
                IHTMLDocument3 doc = (IHTMLDocument3)webBrowser.Document;
                // Each of the three tag names gets its own helper pass, and all of them run before
                // the save call below.
                editorHelper.GetValuesFromElement(doc, this.dt, this.drow, "input");
                editorHelper.GetValuesFromElement(doc, this.dt, this.drow, "select");
                editorHelper.GetValuesFromElement(doc, this.dt, this.drow, "textarea");
                // In edit mode the whole table is saved. Otherwise the row is saved once together
                // with the page markup, and edit becomes true so the next save goes through
                // SaveDataTable.
                if (edit)
                    editorMan.SaveDataTable(this.dt);
                else
                {
                    editorMan.SaveDataRow(this.dt, this.drow, doc.documentElement.outerHTML);
                    this.edit = true;
                }
            }
            catch (Exception ex)
            {
                saveFailed = true;
                ims.ShowErrorDialog(ex);
            }
        }

        private void NewItem_Click(object sender, RoutedEventArgs e)
        {
            NMessageBoxResult mbres = ims.ShowQuestionDialog("Save Data Editor?");
            // Cancel leaves the row and page as they are, Yes saves first, and any other answer
            // drops unsaved input and moves on.
            if (mbres == NMessageBoxResult.Cancel)
            {
                return;
            }
            if (mbres == NMessageBoxResult.Yes)
            {
                // Any failure in this save is reported inside SaveToDb, and the current row and
                // page are then kept in place.
                this.SaveToDb();
                if (saveFailed)
                {
                    return;
                }
            }
            this.drow = editorMan.GetNewRow();
            string doc = editorMan.SetEditData(this.dt, this.drow, ente.EditView);
            string ncontent = editorMan.GetContentWithLookupValues(dt, drow, doc);
            this.webBrowser.NavigateToString(ncontent);
            // The fresh row is unsaved, so the next save takes the SaveDataRow path.
            edit = false;
        }

        private void BrowseFile_Click(object sender, RoutedEventArgs e)
        {
        }

    }
}
