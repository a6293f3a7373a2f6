/*
 * Declares the main application service, joining the data, service, application, data-set and
 * localization contracts. It adds module access, workbench control creation, property and report
 * display, database object loading, and template or snippet path lookup.
 */
using DevComponents.DotNetBar;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Business.Framework.Controls;
using Cymevio.Common.Framework.Controls;
using Cymevio.Common.Framework.Query;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Logic;
using Cymevio.Database.Logic.Report;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;

namespace Cymevio.Framework.Services
{
    public interface IMainService : IDataService, Cymevio.Common.Framework.Services.IService, IApplicationService, IDataSetProvider, Cymevio.Common.Framework.ILocalizationProvider
    {
        List<BaseModule> Modules { get; }
        /// <summary>
        /// A project item runs either with a module and a command, or against a list of data sets.
        /// </summary>
        void ExecuteItem(ProjectItem item, BaseModule module, BaseAppCommand cmd);
        void ExecuteItem(ProjectItem item, List<DataSet> dsList);

        /// <summary>
        /// The overloads name the control by generic type T, by Type, by an existing
        /// BaseWorkControlWin instance or by a BaseModule. Only the generic ones return the control
        /// typed as T; the rest return IBaseWorkControl.
        /// </summary>
        T AddWorkbenchControl<T>(ConnectionData cd, System.Drawing.Image icon, String name, string title, bool canAddMore, ProjectItem pitem, Object hint) where T : class;
        T AddWorkbenchControl<T>(ProjectItem pitem) where T : class;
        IBaseWorkControl AddWorkbenchControl(Type ctrlType, ConnectionData cd, System.Drawing.Image icon, String name, string title, bool canAddMore, ProjectItem pitem, Object hint);
        IBaseWorkControl AddWorkbenchControl(Type ctrlType, ProjectItem pitem, System.Drawing.Image icon, bool canAddMore);
        IBaseWorkControl AddWorkbenchControl(BaseWorkControlWin ctrl, ConnectionData cd, System.Drawing.Image icon, String name, string title, bool canAddMore, ProjectItem pitem, Object hint );
        IBaseWorkControl AddWorkbenchControl(ConnectionData cd, BaseModule module);
        IBaseWorkControl AddWorkbenchControl(bool addToWorkBench, ConnectionData cd, BaseModule module, String title, ProjectItem pitem, Object hint);
        IBaseWorkControl AddWorkbenchControl(ConnectionData cd, BaseModule module, String title, ProjectItem pitem, Object hint);
        IBaseWorkControl AddWorkbenchControl(ConnectionData cd, BaseModule module, Type ctrlType, String title);
        Dictionary<String, String> GetSettings();
        /// <summary>
        /// The first form looks up a path by query type and database object name; the second form,
        /// further down, takes a top path and a folder path.
        /// </summary>
        String GetTemplatePath(QueryType qtype, String dboName);
        List<DbObject> GetDataSourceObjects(DatabaseProvider provider);
        /// <summary>
        /// Properties can be shown with a property type and name, for the object alone, or with a
        /// preview image.
        /// </summary>
        void ShowProperties(String propType, Object obj, String name);
        void ShowProperties(Object obj);
        void ShowProperties(System.Drawing.Image preview, Object obj);

        /// <summary>
        /// A report comes from prepared ReportData with a hint object, or from a bare DataTable or
        /// DataSet, each with a name, title and connection.
        /// </summary>
        void ShowReport(ReportData rd, Object hintobj, String name, string title, ConnectionData cd);
        void ShowReport(DataTable dt, String name, string title, ConnectionData cd);
        void ShowReport(DataSet ds, String name, string title, ConnectionData cd);

        bool AddDbObject(DbObject dbobj);
        void PopulateDbObjects(DbObjectCategory dbon, DbObject parent, bool refresh);

        String GetSnippetPath(QueryType qt, String name);
        String GetTemplatePath(String topPath, String folderPath);
        void ChangeDatabase(ConnectionData cd, DBase db);
    }
}
