/*
 * Shows a modal wizard that collects a target folder or file and a set of database objects, then
 * hands them to an export manager and shows its progress. A static Show or Show2 overload builds
 * the dialog, sets a few options and calls Init. Init fills the data-source checklist, sets the
 * default path and gives the export control the shared options object. Finishing the wizard runs
 * ExportData, which checks the path, fills that options object, gets an export manager, hooks its
 * progress events and starts the export under a ProgressBarDialog. Closing the form disposes the
 * manager and removes the idle handler.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.IO;
using Cymevio.Database.Objects;
using Cymevio.Common.Framework.Dialogs;
using Cymevio.Database.Shared.Win.Export;
using Cymevio.Database.Provider;
using Cymevio.Common.Shared.Win;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Logic.Export;
using Cymevio.Common.Framework.Data;
using Cymevio.Common.Gui;
using Cymevio.Common.IO;


namespace Cymevio.Common.Shared.Win
{
    public partial class DataExportDialog : Form
    {
        /// <summary>
        /// Init passes this to the export control, so it only takes effect if set before Init, as
        /// Show2 does.
        /// </summary>
        public bool AllowAllOptions = true;
        /// <summary>
        /// Kept in step with the text box by tbFolderPath_TextChanged and read again at the start
        /// of ExportData.
        /// </summary>
        public string folderOrFilePath = string.Empty;

        /// <summary>
        /// The same object goes to the export control in Init and is filled by ExportData before it
        /// reaches the export manager.
        /// </summary>
        private DataExportOptions expOptions=new DataExportOptions();

        

        /// <summary>
        /// Init replaces null with an empty collection, so later code can read Count without a null
        /// check.
        /// </summary>
        DbObjectCollection<DbObject> _ExportItems = null;
        
        DataTree _ExportDataObject = null;
        /// <summary>
        /// A non-null table selects the object-structure export manager and seeds empty column
        /// lists in Init.
        /// </summary>
        DataTable _ExportDataTable  = null;

        DataExportManager exportManager = null;
        /// <summary>
        /// Kept so that FormClosing can remove the same delegate from the static Application.Idle
        /// event.
        /// </summary>
        EventHandler idleHandler;

        readonly IMessageService ims;

        readonly bool OpenFileOnExport;
        /// <summary>
        /// A new dialog is made for each export, and both export event handlers write to it.
        /// </summary>
        ProgressBarDialog pbar = null;
        readonly DatabaseProvider DbProvider; 

        public DataExportDialog(string title, DatabaseProvider provider, IMessageService ims)
        {
            InitializeComponent();
            Text = title;
            
                
            this.ims = ims;
            DbProvider = provider;
        }

        public DataExportOptions ExportOptions
        {
            get { return expOptions; }
            set { expOptions = value; }
        }

        /// <summary>
        /// Example: a table with three columns, a parent object and null items gives a list holding
        /// only the parent. If the parent is an IDbColumn with no columns, it gets three DbColumn
        /// entries named after the table's columns. If table, tree and items are all missing, every
        /// object of every schema type in the provider's current database is listed.
        /// </summary>
        public void Init(DataTable exportDataTable,  DataTree exportDataObject, DbObject parentDbo, DbObjectCollection<DbObject> itemsToExport)
        {
            _ExportDataObject = exportDataObject;
            _ExportDataTable = exportDataTable;
            _ExportItems = itemsToExport;
            
            // Set before any AddItem call below.
            dataSourceControl1.CheckItemsOnInit = true;
            dataSourceControl1.DbProvider = DbProvider;
            dataExportControl1.Init(DbProvider, expOptions, AllowAllOptions, OpenFileOnExport);
            dataExportControl1.multipleExportDialog = this;

            if (_ExportItems == null)
            {
                _ExportItems = new DbObjectCollection<DbObject>();
            }

            // The parent is used only when no explicit items were given.
            if (_ExportItems.Count == 0 &&  parentDbo != null)
            {
                _ExportItems.Add(parentDbo);

                

            }

            if (_ExportDataTable != null && _ExportItems.Count > 0)
            {

                foreach  (var cd in _ExportItems)
                {
                    IDbColumn dbCol = cd as IDbColumn;
                    // Only column lists that are empty are filled, so any columns an item already
                    // has are kept.
                    if (dbCol != null && dbCol.Columns.Count == 0)
                    {
                        foreach (DataColumn col in _ExportDataTable.Columns)
                        {
                            DbColumn newCol = new DbColumn(null);
                            newCol.Name = col.ColumnName;

                            dbCol.Columns.Add(newCol);

                        }
                    }
                }
            }
            // With no table, no tree and no items, the whole current database becomes the source.
            if (_ExportDataTable == null && _ExportDataObject == null && _ExportItems.Count == 0)
            {
                foreach (DbObjectType dot in DbProvider.GetDataSchemaObjects())
                {
                    foreach (DbObject dbo in DbProvider.CurrentDatabase[dot].ToArray())
                    {
                        _ExportItems.Add(dbo);
                    }
                }
            }


            if (_ExportItems.Count > 0)
            {
                foreach (DbObject dbo in _ExportItems)
                {
                    dataSourceControl1.AddItem(dbo);
                }
            }
            else
            {
                // Hidden when there is nothing to list, for example a tree export with no parent.
                dataSourceControl1.Visible = false;
            }
            // The default is an Export folder under the desktop, and the same text is copied to
            // the export control.
            tbFolderPath.Text = FileUtility.GetDesktopFolder() + @"\Export";

            dataExportControl1.filePath = tbFolderPath.Text;
            
            idleHandler = new EventHandler(Enabler);
            Application.Idle += idleHandler;
        }

        public void InitExportType(DataExportType exportType)
        {
            dataExportControl1.InitExportType(exportType);
            
        }

        /// <summary>
        /// This updates both the text box and the control's filePath, while typing in the box only
        /// updates folderOrFilePath.
        /// </summary>
        public void UpdateFileName(string fileName)
        {
            tbFolderPath.Text = fileName;
            dataExportControl1.filePath = fileName;
        }

        

       

        void Enabler(object sender, EventArgs e)
        {
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            ExportData();
        }


        /// <summary>
        /// In folder mode a missing folder is created, and a failure is shown before returning. In
        /// single-file mode an existing file needs an overwrite answer, and No stops the export.
        /// The mode used for the export then depends on the disk: an existing directory gives a
        /// folder export. Example: "C:\out\a.csv" in single-file mode is not a directory, so
        /// FilePath is set, FolderPath is cleared and MultipleExport becomes false, unless the type
        /// is Access or SQLite.
        /// </summary>
        private void ExportData()
        {
            folderOrFilePath = tbFolderPath.Text;

            // An empty path is rejected before any file system call.
            if (folderOrFilePath == string.Empty)
            {
                ims.ShowErrorDialog("Please browse a folder to export:" + folderOrFilePath);
                return;
            }

            if (!ExportOptions.ExportToSingleFile)
            {
                if (!Directory.Exists(folderOrFilePath))
                {
                    try
                    {
                        Directory.CreateDirectory(folderOrFilePath);
                    }
                    catch (Exception exp)
                    {
                        ims.ShowErrorDialog(exp);
                        return;
                    }
                }
            }
            NMessageBoxResult result = NMessageBoxResult.No;
            if (ExportOptions.ExportToSingleFile)
            {
                if (File.Exists(folderOrFilePath))
                {
                    result = ims.ShowQuestionDialog("The file already exists. Overwrite file?: " + folderOrFilePath);
                    if (result == NMessageBoxResult.No)
                        return;
                }
            }

            // By now the folder should exist in folder mode; single-file mode skips this because
            // its path names a file.
            if (folderOrFilePath.Length == 0 || !Directory.Exists(folderOrFilePath))
            {
                if (!ExportOptions.ExportToSingleFile)
                {
                    ims.ShowErrorDialog("The folder doesn't exists:" +  folderOrFilePath);
                    return;
                }
            }


            // The checked items are read at export time, so changes the user made in the list are
            // included.
            expOptions.Tables = dataSourceControl1.GetCheckedItems();
            expOptions.DataToExport = _ExportDataTable;
            expOptions.ObjectDataToExport = _ExportDataObject;
            // This branch checks the disk, not ExportToSingleFile, so a single-file pick that
            // names an existing folder is exported as a folder.
            if (Directory.Exists(folderOrFilePath))
            {
                expOptions.FolderPath = folderOrFilePath;
                expOptions.MultipleExport = true;
            }
            else
            {
                expOptions.FilePath = folderOrFilePath;
                expOptions.FolderPath = string.Empty;
                expOptions.MultipleExport = false;
            }

            // Database-file targets always set MultipleExport, whatever branch ran above.
            expOptions.ExportToDbFile = (ExportOptions.ExportType == Database.Logic.Export.DataExportType.AccessDatabase || ExportOptions.ExportType == Database.Logic.Export.DataExportType.SQLiteDatabase);
            if (expOptions.ExportToDbFile)
            {
                expOptions.MultipleExport = true;
            }
          
            // Unhooks the previous manager so its events no longer reach this dialog's progress
            // handlers.
            if (exportManager!=null)
            {
                exportManager.OnExportEvent -= exportManager_OnExportEvent;
                exportManager.OnExportFinishedEvent -= exportManager_OnExportFinishedEvent;
            }

            // A table export needs the object-structure variant of the export manager.
            bool isObjectStructureTable = _ExportDataTable != null;

            exportManager = ExportManagerService.GetExportManager(DbProvider, isObjectStructureTable);
            // Removing before adding keeps exactly one subscription, even when the service returns
            // a manager this dialog already hooked.
            exportManager.OnExportEvent -= exportManager_OnExportEvent;
            exportManager.OnExportFinishedEvent -= exportManager_OnExportFinishedEvent;
            exportManager.OnExportEvent += exportManager_OnExportEvent;
            exportManager.OnExportFinishedEvent += exportManager_OnExportFinishedEvent;

          
            // The progress dialog exists before ExportData is called, so events raised during that
            // call find pbar set. ShowDialog then blocks until the user closes it.
            pbar = new ProgressBarDialog("Data Export", exportManager);
            exportManager.ExportData(DbProvider, expOptions);
            pbar.ShowDialog(this);
        }

       

        /// <summary>
        /// The exception message is joined to msg with no separator, progress is forced to 100 and
        /// the dialog buttons are turned on.
        /// </summary>
        void exportManager_OnExportFinishedEvent(object source, string msg, Exception exp)
        {
            string fullMsg = exp != null ? exp.Message + msg : msg;

            pbar.StepContinue(100, fullMsg);
            if (pbar != null)
            {
                pbar.EnableButtons(true, false);
            }
        }

        /// <summary>
        /// Each step value and message is passed on unchanged.
        /// </summary>
        void exportManager_OnExportEvent(object source,int step, string msg)
        {
            pbar.StepContinue(step, msg);
        }
       
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Disposes the current manager and clears the field, then removes the idle handler added
        /// in Init.
        /// </summary>
        private void DataExportDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (exportManager != null)
            {
                exportManager.Dispose();
                exportManager = null ;
            }
            Application.Idle -= idleHandler;
            
        }

      

        /// <summary>
        /// Single-file mode opens a save dialog with the format filter and a default extension of
        /// ".accdb", and folder mode opens a folder browser. An empty result, as on cancel, leaves
        /// the current text unchanged.
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            string targetFileOrPath = string.Empty;
            if (expOptions.ExportToSingleFile)
            {
                targetFileOrPath = GuiUtil.SaveFile(this,
               ".accdb",
               "XML (*.xml)|*.xml|HTML (*.html)|*.html " +
               "|CSV (*.csv)|*.csv" +
               "|TSV (*.tsv)|*.tsv" +
               "|TAB (*.tab)|*.tab" +
               "|Excel (*.xls)|*.xls" +
               "|Excel 2007 (*.xlsx)|*.xlsx" +
               "|Excel XML (*.xls)|*.xls" +
               "|PDF (*.pdf)|*.pdf" +
               "|XPS (*.xps) |*.xps"+
               "|Word 2007 (*.docx)|*.docx" +
               "|Open Office Writer (*.odt) |*.odt" +
               "|Open Office Calc (*.odc) |*.odc"+
               "|RTF(*.rtf)|*.rtf" +
               "|dBase(*.dbf)|*.dbf"+ 
               "|PNG(*.png)|*.png"+
               "|JSON(*.json)|*.json"
               );
            }
            else
            {
                targetFileOrPath= GuiUtil.BrowseFolder(this,"");
            }
            if (!String.IsNullOrEmpty(targetFileOrPath))
                tbFolderPath.Text = targetFileOrPath;

        }

        /// <summary>
        /// The cancel arguments are left untouched.
        /// </summary>
        private void wizard1_FinishButtonClick(object sender, CancelEventArgs e)
        {
            ExportData();
        }

        private void tbFolderPath_TextChanged(object sender, EventArgs e)
        {
            folderOrFilePath = tbFolderPath.Text;
        }

        #region Static
        /// <summary>
        /// Every overload creates the dialog in a using block, so it is disposed after the modal
        /// call returns, and starts in folder mode. Passing all nulls to Init lists the whole
        /// current database.
        /// </summary>
        public static void Show(string title, Cymevio.Framework.Services.IMainService mainService, DatabaseProvider provider, IMessageService ims, bool exportDbFile)
        {
            using (DataExportDialog frm = new DataExportDialog(title, provider, ims))
            {

                frm.ExportOptions.ExportToSingleFile = false;
                frm.ExportOptions.ExportToDbFile = exportDbFile;
                frm.Init(null,  null,null,null);
                frm.ShowDialog(mainService.MainForm);


               

            }
        }

        /// <summary>
        /// The export type is set after Init, once the export control has been given the options
        /// object.
        /// </summary>
        public static void Show(string title, Cymevio.Framework.Services.IMainService mainService, DatabaseProvider provider, IMessageService ims, DbObjectCollection<DbObject> dboList, DataExportType exportType)
        {
            using (DataExportDialog frm = new DataExportDialog(title, provider, ims))
            {

                frm.ExportOptions.ExportToSingleFile = false;
                frm.Init(null, null, null, dboList);
                frm.InitExportType(exportType);
                frm.ShowDialog(mainService.MainForm);


               

            }
        }

        /// <summary>
        /// Passes the table and parent, so the table's columns can seed an empty parent column
        /// list.
        /// </summary>
        public static void Show(string title, Cymevio.Framework.Services.IMainService mainService, DatabaseProvider provider, IMessageService ims, DataTable table,  DbObject parent)
        {
            using (DataExportDialog frm = new DataExportDialog(title, provider, ims))
            {

                frm.ExportOptions.ExportToSingleFile = false;
                frm.Init(table, null, parent, null);
                frm.ShowDialog(mainService.MainForm);


            }
        }

        /// <summary>
        /// Exports a result table (pivot, power view) or, with no table, the data of one object.
        /// </summary>
        public static void Show(Cymevio.Framework.Services.IMainService mainService, DatabaseProvider provider, DataTable table, DbObject parent, IMessageService ims)
        {
            // Uses the fixed title "Data Export".
            Show("Data Export", mainService, provider, ims, table, parent);
        }

        /// <summary>
        /// AllowAllOptions is set before Init because Init passes it to the export control, and the
        /// type is then fixed to Custom.
        /// </summary>
        public static void Show2(string title, Cymevio.Framework.Services.IMainService mainService, DatabaseProvider provider, IMessageService ims, DataTree dataTree, DbObject parent, bool allowAllOptions)
        {
            using (DataExportDialog frm = new DataExportDialog(title, provider, ims))
            {

                frm.AllowAllOptions = allowAllOptions;
                frm.ExportOptions.ExportToSingleFile = false;
                frm.Init(null, dataTree, parent, null);
                frm.InitExportType(DataExportType.Custom);
                frm.ShowDialog(mainService.MainForm);


            }
        }
        #endregion
    }
}
