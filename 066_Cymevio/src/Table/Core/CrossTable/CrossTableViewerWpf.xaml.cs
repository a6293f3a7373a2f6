/*
 * Shows a cross (pivot) table inside an embedded web browser. The table can be computed on the
 * desktop or filled into an HTML template. BindData stores the definition, the data set and the
 * project service. The PivotTableDefinition overload also runs the checks in _Render, while the
 * WebPivotTableDefinition overload takes the data set's first table as its source. Render then
 * picks a path: with a PivotTableDefinition bound, it shows a placeholder page and hands the
 * source table to the pivot engine, whose finished event turns the result into HTML; otherwise the
 * web definition fills its template from sourceTable. The toolbar handlers export, copy or print
 * whatever the browser currently shows.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Media;
using Cymevio.Base.Controls.Wpf;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Common.Framework.Controls;
using Cymevio.Common.Framework.Services;
using Cymevio.Common.Gui;
using Cymevio.Database.Data;
using Cymevio.Database.Data.Query;
using Cymevio.Database.Provider;
using Cymevio.Database.Query.PivotTable;
using Cymevio.Table.Core.CrossTable.Data;
using Cymevio.Table.Core.Data;
using System.ComponentModel;

namespace Cymevio.Table.Core.CrossTable
{
    /// <summary>
    /// Interaktionslogik für CrossTableViewerWPF.xaml
    /// </summary>
    public partial class CrossTableViewerWpf : BaseWorkControlWpf, INotifyPropertyChanged
    {
        /// <summary>
        /// Set in Init and used by the button handlers to show errors; errors from binding and
        /// pivoting go through ims, which InitControl assigns.
        /// </summary>
        IMessageService messageService;
        bool edit;
        /// <summary>
        /// Table shown by the web-template path; the WebPivotTableDefinition overload of BindData
        /// sets it to the first table of the data set, and ResetDataView and Dispose dispose it.
        /// </summary>
        public DataTable sourceTable;
        /// <summary>
        /// Passed unchanged, together with ips, to every ViewHtml call.
        /// </summary>
        public string filePath;

        public IProjectService ips;
        /// <summary>
        /// Latest result delivered by the pivot engine, kept so that ResetDataView and Dispose can
        /// release it.
        /// </summary>
        DataTable pivotData;
        /// <summary>
        /// Render uses ptDef whenever it is non-null and falls back to webptDef otherwise.
        /// </summary>
        WebPivotTableDefinition webptDef;
        PivotTableDefinition ptDef;

        /// <summary>
        /// Subscribed once in the constructor; results of DoPivotData come back through
        /// pvt_OnFinishedEvent, not as a return value.
        /// </summary>
        readonly PivotTableQuery pivotEngine = new PivotTableQuery();

        public CrossTableViewerWpf()
        {
            InitializeComponent();

            // Pivot Engine
            pivotEngine.OnWorkEvent -= pvt_OnWorkEvent;
            pivotEngine.OnFinishedEvent -= pvt_OnFinishedEvent;

            pivotEngine.OnWorkEvent += pvt_OnWorkEvent;
            pivotEngine.OnFinishedEvent += pvt_OnFinishedEvent;
        }

        #region Dispose
        /// <summary>
        /// Stores true if instance was disposed
        /// </summary>
        private bool _isDisposed = false;
        /// <summary>
        /// Kept from BindData so that Render, for example from the refresh button, can run again
        /// without rebinding.
        /// </summary>
        DataSet ds;
        string itemPath;

        public override void Dispose()
        {
            // The flag lets repeated Dispose calls release the browser and the tables only once,
            // while base.Dispose still runs every time.
            if (!_isDisposed)
            {
                _isDisposed = true;
                webBrowser?.Dispose();
                ds?.Dispose();
                sourceTable?.Dispose();
                pivotData?.Dispose();
            }
            base.Dispose();
        }
        #endregion Dispose

        #region Init
        public void Init(DatabaseProvider provider, IFrameworkServiceProvider ifsp)
        {
            webBrowser.Initialize();
            webBrowser.PresentationMode = PresentationMode;
            messageService = ifsp.GetService<IMessageService>();
            this.ifsp = ifsp;
            // The control binds to itself, so XAML bindings resolve against its own properties.
            this.DataContext = this;
        }
        /// <summary>
        /// Disposes both tables but leaves the fields referring to the disposed objects rather than
        /// null.
        /// </summary>
        public void ResetDataView()
        {
            sourceTable?.Dispose();
            pivotData?.Dispose();
        }
        public override void InitControl(BaseModule module, ConnectionData cd, Form parent, IDockContainerItem docItem,
            IFrameworkServiceProvider ifsp, Business.Data.Base.ProjectItem pitem, object hint)
        {
            // Base initialisation runs first, before the message service is fetched and Init
            // prepares the browser.
            InitBaseControl(parent, cd, docItem, ifsp, pitem, hint);
            ims = ifsp.GetService<IMessageService>();
            edit = false;
            Init(provider, ifsp);
        }
        #endregion Init

        #region Pivot Events
        /// <summary>
        /// Handles the pivot engine's result. A null table ends the method after any exception is
        /// shown, so the browser keeps its "Calculating..." page. Otherwise the table is rendered
        /// through ptDef.ToDesktopHtml, and an exception that arrives with a result is shown after
        /// the page.
        /// </summary>
        void pvt_OnFinishedEvent(object source, DataTable pivotData, string msg, Exception exp)
        {
            // Stored before the null check, so the field always holds the latest result, null
            // included.
            this.pivotData = pivotData;
            if (pivotData == null)
            {
                if (exp != null)
                {
                    ims.ShowErrorDialog(exp);
                }
                return;
            }

            string html = ptDef.ToDesktopHtml(pivotData);
            webBrowser.ViewHtml(html, "OLAP", filePath, ips);

            if (exp != null)
            {
                ims.ShowErrorDialog(exp);
            }
        }

        /// <summary>
        /// Progress steps from the engine arrive here and are not acted on.
        /// </summary>
        void pvt_OnWorkEvent(object source, DataTable pivotData, int step, string msg)
        {

        }
        #endregion Pivot Events

        #region Bind and Render

        /// <summary>
        /// Binds a desktop pivot definition. The cast leaves the ptDef field null when the argument
        /// is another BaseTableDefinition type, and Render then takes the web path. A missing
        /// source table is reported, but _Render still runs and returns early on the same
        /// condition.
        /// </summary>
        public virtual void BindData(BaseTableDefinition ptDef, DataSet ds, string itemPath, IProjectService ips)
        {
            webBrowser.PresentationMode = PresentationMode;
            this.ips = ips;
            this.ptDef = ptDef as PivotTableDefinition;
            this.ds = ds;
            this.itemPath = itemPath;

            // When the data set is a DataSetEx, its provider becomes the active data provider.
            DataSetEx decds = ds as DataSetEx;
            if (decds != null)
            {
                SetDataProvider(decds.Provider);
                DbProvider = decds.Provider;
            }

            // Tests the parameter rather than the cast field, so a non-pivot definition that names
            // a source table still reaches _Render, which returns at its first check.
            if (ptDef != null && ptDef.SourceTable != string.Empty)
            {
                if (ds.Tables[ptDef.SourceTable] == null)
                {
                    ims.ShowErrorDialog("Could not find the table:" + ptDef.SourceTable);
                }

                _Render(ds, false, itemPath, ips);
            }
        }

        /// <summary>
        /// Binds an HTML-template definition; an empty data set throws, and only Tables[0] is used.
        /// Unlike the other overload it neither sets the presentation mode nor validates anything,
        /// so Render must be called afterwards.
        /// </summary>
        public virtual void BindData(WebPivotTableDefinition webptDef, DataSet ds, string itemPath, IProjectService ips)
        {
            this.ips = ips;
            this.itemPath = itemPath;
            this.webptDef = webptDef;
            this.ds = ds;

            DataSetEx decds = ds as DataSetEx;
            if (decds != null)
            {
                SetDataProvider(decds.Provider);
                DbProvider = decds.Provider;
            }

            if (ds.Tables.Count == 0)
                throw new System.Exception("Datasource could not be empty");

            sourceTable = ds.Tables[0];
        }

        /// <summary>
        /// Validates the bound pivot definition: a source table name that exists in ds, at least
        /// one row field, at least one column field and a data field with a name. Only when all
        /// hold does it clear the previous tables; Render is what starts the pivot.
        /// </summary>
        void _Render(DataSet ds, bool edit, string itemPath, IProjectService ips)
        {
            if (ptDef == null || string.IsNullOrEmpty(ptDef.SourceTable))
            {
                return;
            }
            if (ds.Tables[ptDef.SourceTable] == null)
            {
                return;
            }
            if (ptDef.Rows.Count == 0)
            {
                return;
            }
            if (ptDef.Columns.Count == 0)
            {
                return;
            }
            if (ptDef.DataField == null || ptDef.DataField.FieldName == string.Empty)
            {
                return;
            }
            ResetDataView();
        }

        /// <summary>
        /// Chooses the path by the bound definition: a PivotTableDefinition goes through the pivot
        /// engine, anything else renders sourceTable with webptDef.
        /// </summary>
        public virtual void Render()
        {
            if (ptDef != null)
                _RenderNet();
            else
                _RenderWeb(sourceTable);
        }

        void _RenderNet()
        {
            // The placeholder stays until pvt_OnFinishedEvent replaces it with the computed table.
            webBrowser.ViewHtml("<html><body><font style='font-family:Arial;font-size:30px'>Calculating...</body></html>",
                    "OLAP", filePath, ips);

            DataTable pivotTable = ds.Tables[ptDef.SourceTable];

            // Row and column header fields are passed as arrays of field names in list order,
            // along with the aggregate, total flags and ExcelHeader.
            pivotEngine.DoPivotData(pivotTable, ptDef.DataField.FieldName,
                                    ptDef.Aggregate,
                                    ptDef.Total, ptDef.SubTotal,
                                    ptDef.GetAsStringArray(ptDef.Rows),
                                    ptDef.GetColumnsAsStringArray(ptDef.Columns), ptDef.ExcelHeader);
        }

        void _RenderWeb(DataTable pivotTable)
        {
            string html = webptDef.ToDesktopHtml(pivotTable);
            webBrowser.ViewHtml(html, "OLAP", filePath, ips);
        }
        #endregion Bind and Render Data

        #region PropertyChanged interface

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copying the delegate to a local means a handler removed between the null check and the
        /// call cannot cause a null invocation.
        /// </summary>
        public void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
                handler.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion PropertyChanged interface

        #region Buttons Events
        /// <summary>
        /// Re-renders from the data already bound; an exception is shown in a dialog instead of
        /// leaving the WPF event.
        /// </summary>
        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Render();
            }
            catch (Exception exp)
            {
                messageService.ShowErrorDialog(exp);
            }
        }
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The rendered page is captured as a bitmap and placed on the clipboard; a null
                // image copies nothing.
                System.Drawing.Image img = webBrowser.ExportToImage();
                if (img != null)
                {
                    System.Windows.Clipboard.SetData(System.Windows.DataFormats.Bitmap, img);
                }
            }
            catch (Exception exp)
            {
                messageService.ShowErrorDialog(exp);
            }
        }
        /// <summary>
        /// Captures the page and writes it to the file chosen in the save dialog; an empty file
        /// name returns before anything is saved.
        /// </summary>
        public void Export()
        {
            try
            {
                System.Drawing.Image img = webBrowser.ExportToImage();

                // Filter entries alternate display text and pattern, separated by '|', as file
                // dialog filters require.
                string filter = "PNG (*.png)|*.png|" +
                        "GIF (*.gif)|*.gif|" +
                        "JPEG (*.jpeg)|*.jpeg |" +
                        "Bitmap (*.bmp)|*.bmp|" +
                        "Tiff (*.tiff)|*.tiff|" +
                        "All files (*.*)|*.*";
                string fileName = GuiUtil.SaveFile(".png", filter);
                if (fileName.Length == 0)
                {
                    return;
                }
                if (fileName.Length > 0)
                {
                    img.Save(fileName);
                    // The image is disposed only after a successful save.
                    img.Dispose();
                }
            }
            catch (Exception exp)
            {
                messageService.ShowErrorDialog(exp);
            }
        }
        private void btnExport_Click(object sender, RoutedEventArgs e)
        {
            Export();
        }
        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                webBrowser.Print();
            }
            catch (Exception exp)
            {
                messageService.ShowErrorDialog(exp);
            }
        }
        private void btnPrintPreview_Click(object sender, RoutedEventArgs e)
        {

        }
        #endregion Buttons Events
    }
}
