/*
 * Drives report viewing, designing and export for project items. The main paths load a report
 * definition from the item's stream or file path, read the tables it uses, fill a DataSet through
 * GetDataSet, and pass provider and data to a viewer, designer or export manager. ViewReport and
 * DesignReport share the progBarManager field with repViewer_OnReportView, which relays progress
 * events from those managers, so each of them creates the bar before subscribing. Errors in
 * viewing, designing and the first export overload are shown through the message service rather
 * than thrown, while the overloads that take a DataSet skip data retrieval and have no handler.
 */
using System.IO;
using System.Data;
using System.Collections.Generic;
using Cymevio.Framework;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Business.Logic.Base;
using Cymevio.Business.Framework;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Reporting.Logic;
using Cymevio.Framework.Core;
using Cymevio.Framework.Services;
using Stimulsoft.Report;

namespace Cymevio.Business.Reporting
{
	public class ReportManager : BaseManager, IProgressService
	{
          
        /// <summary>
        /// The base constructor also receives ims, and this assignment sets the inherited ims field
        /// that every error dialog below uses.
        /// </summary>
        public ReportManager(IMessageService ims) : base(ims) 
		{   
			//Initializes MessageService instance
			this.ims = ims;
			
		}

        /// <summary>
        /// Progress bar shared by ViewReport and DesignReport; the event handler writes to
        /// whichever instance the latest of those calls created.
        /// </summary>
        ProgressBarManager progBarManager;                

        ReportViewerManager repViewer;

        #region IProgressService Members

        public void Cancel()
        {
        }
        #endregion

        #region Viewer
        public StiReport ViewReport(IProjectService projService, DatabaseProvider provider, ProjectItem item, bool showDialog)
        {          
            bool cancel;

            progBarManager = new ProgressBarManager();
            cancel = true;
            progBarManager.Start(this, "View Report", "Viewing Report...");
            progBarManager.StatusInfo(10,"Viewing Report...");
            try
            {            
                ReportViewerManager repViewer = new ReportViewerManager(ims);
                repViewer.OnReportView += new ReportViewerManager.ReportViewerHandler(this.repViewer_OnReportView);            
                // An embedded stream takes precedence, and the file path is used only when the
                // item has no stream data.
                if (item.DataAsStream != null)
                    repViewer.LoadReport(item.Name, item.DataAsStream);
                else
                    repViewer.LoadReport(item.FullPath);

                progBarManager.StatusInfo(40, "Retrieving Data...");
                List<DbObject> tableList = repViewer.GetTableList();
                
                DataSet ds = GetDataSet(projService, provider, tableList, false, out cancel);
                // GetDataSet overwrites cancel through its out parameter, so the initial true is
                // never read; a false result ends the view with null, and true continues to
                // rendering.
                if (!cancel) return null;

                progBarManager.StatusInfo(100, "Data has been successfully retrieved.");

                // showDialog and the item pass through to the viewer manager, and its StiReport is
                // returned to the caller.
                StiReport rep = repViewer.ViewReport(provider, ds, item, false,showDialog);
                return rep;
            }
            catch (System.Exception exp)
            {
                // Any failure in loading, data retrieval or rendering is shown to the user and
                // becomes a null result, and finally still stops the bar.
                ims.ShowErrorDialog(exp);
                return null;
            }
            finally
            {
                progBarManager.Stop();
            }
        }

        /// <summary>
        /// Relays percent and message from viewer and designer managers, and reaching 100 stops the
        /// bar, so Stop may run both here and in a finally block.
        /// </summary>
        private void repViewer_OnReportView(object sender, int percent, string msg)
        {
            progBarManager.StatusInfo(percent, msg);
            if (percent == 100) progBarManager.Stop();
        }
        #endregion

        #region GetTableList
        public List<DbObject> GetTableList(string reportFile, Stream data)
        {   
            // A designer manager with no service provider is used only to parse the report from
            // data and read its table list, and no data is fetched.
            ReportDesignerManager repDesigner = new ReportDesignerManager(null,ims);
            repDesigner.LoadReport(reportFile, data);
            
            List<DbObject> tableList = repDesigner.GetTableList();
            return tableList;
        }
            
        #endregion

        #region Design and Export
        public void DesignReport(IProjectService ips,IFrameworkServiceProvider ifsp,DatabaseProvider provider, ProjectItem item, string reportFile, List<DbObject> tableList, bool edit, bool synchDS)
        {            
            progBarManager = new ProgressBarManager();
            progBarManager.Start(this, "Opening Report Designer", "Opening Report Designer...");            
            ReportDesignerManager repDesigner = new ReportDesignerManager(ifsp,ims);
            repDesigner.OnReportView += new ReportViewerManager.ReportViewerHandler(this.repViewer_OnReportView);            
            try
            {
                bool cancel = true;
                progBarManager.StatusInfo(10, "Loading Report...");
                // A report is loaded only in edit mode, from the item's stream or else from
                // reportFile; otherwise the designer keeps its own state and the table list is read
                // from that.
                if (item.DataAsStream != null)
                {
                    if (edit)
                        repDesigner.LoadReport(item.Name, item.DataAsStream);
                }
                else if (edit)
                    repDesigner.LoadReport(reportFile);

                // A caller-supplied table list is used as given, and only null falls back to the
                // tables the loaded or current report declares.
                if (tableList==null)
                    tableList = repDesigner.GetTableList();
                
                progBarManager.StatusInfo(30, "Retrieving Data...");
                DataSet ds = GetDataSet(ips, provider, tableList, true, out cancel);
                // As in ViewReport, a false flag from GetDataSet abandons the design before the
                // designer opens.
                if (!cancel) return;
                
                progBarManager.StatusInfo(100, "Retrieving Data...");
                // The designer takes table names rather than DbObjects, and the list is presized
                // to the table count.
                List<string> dbObject = new List<string>(tableList.Count);
                foreach (DbObject dbo in tableList)
                    dbObject.Add(dbo.Name);

                // The bar is stopped before DesignReport opens the designer, and finally stops it
                // again on every path, including the early return.
                progBarManager.Stop();

                repDesigner.DesignReport(provider, dbObject, ds, edit, synchDS,item, null);
            }
            catch (System.Exception exp)
            {
                ims.ShowErrorDialog(exp);
            }
            finally
            {
                progBarManager.Stop();
            }
        }

        public void ExportReport(IProjectService ips, DatabaseProvider provider,ProjectItem item, string exportFile, string expFormat)
        {            
            try
            {

                bool cancel = true;

                ReportExportManager repExport = new ReportExportManager(ims);
                // This overload always loads from FullPath, ignores any item stream, and shows no
                // progress bar.
                repExport.LoadReport(item.FullPath);

                List<DbObject> tableList = repExport.GetTableList();
            
                DataSet ds = GetDataSet(ips, provider, tableList, true, out cancel);
                if (!cancel) return;

                repExport.ExportReport(provider, ds, item,exportFile, expFormat, true);
            }
            catch (System.Exception exp)
            {
                ims.ShowErrorDialog(exp);            
            }            
        }

        public void ExportReport(IProjectService ips, DatabaseProvider provider, DataSet dataSet, ProjectItem item, string exportFile)
        {                                
            // Path.GetExtension keeps the leading dot, so "sales.pdf" yields ".pdf", and a name
            // without an extension yields an empty string, which then becomes the export format.
            string expFormat = Path.GetExtension(exportFile);
            ExportReport(ips, provider, dataSet, item, exportFile, expFormat);
        }

        public void ExportReport(IProjectService ips, DatabaseProvider provider, DataSet dataSet, ProjectItem item, string exportFile, string expFormat)
        {

            // The caller's DataSet is used as is, with no GetDataSet call and no error handler, so
            // exceptions reach the caller.
            ReportExportManager repExport = new ReportExportManager(ims);            
            repExport.LoadReport(item.FullPath);            
            List<DbObject> tableList = repExport.GetTableList();                        
            repExport.ExportReport(provider, dataSet, item, exportFile, expFormat, true);

        }

        public void ExportReport(IProjectService ips, DatabaseProvider provider, DataSet dataSet, ProjectItem item, System.IO.Stream exportStream, string expFormat)
        {
            ReportExportManager repExport = new ReportExportManager(ims);
            repExport.LoadReport(item.FullPath);
            List<DbObject> tableList = repExport.GetTableList();            
            // Writes to the caller's stream instead of a file, passing the item's name and path
            // along with the format.
            repExport.ExportReport(provider, dataSet, expFormat, item.Name, item.FullPath, exportStream, true);
        }
        #endregion        
    }
}
