using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Data.Project;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;

namespace Cymevio.Business.Framework
{
    /// <summary>
    /// The open project: its items, the files stored in the project archive and its connections.
    /// Implemented by ProjectManager and the dashboard ProjectService.
    /// </summary>
    public interface IProjectService
    {
        NProjectDefinition Project { get; }
        DbObjectCollection<DbObject> Items { get; }
        ConnectionData ActiveConnection { get; }

        bool NewProject();
        void SaveProject();
        void SaveAsProject();
        bool CheckPassword(string projectFile, string password);

        ProjectItem GetProjectItem(string moduleName, string itemName);
        DbObjectCollection<DbObject> GetItems(string moduleName, string folder);
        DbObjectCollection<DbObject> GetFiles(string directoryPathInArchive);
        void AddItem(ProjectItem item);
        ProjectItem AddItem(string moduleName, Type dataType, List<ProviderType> pList, string contents, DataSourceOption dsoption, string ext, Image img);
        bool LoadItem(ProjectItem item, Type dataType);

        Stream GetFile(string folder, string fileName);
        Stream TryToGetFile(string folder, string fileName);
        string GetFileContent(string folder, string fileName);
        string GetProjectFile(string folder, string fileName);
        void ExtractFile(string folder, string fileName, string targetFilePath);
        void SaveFile(string folder, string fileName, Stream fileStream, string subFileName, Stream subFileStream);
        void DeleteFile(string folder, string fileName);
        void DeleteFile(string folder, string fileName, string subFileName);
        void AddDirectory(string directoryName);
        void AddDirectory(string directoryPath, string directoryName, string topDirectoryPath);
        Stream LoadFileFromProject(string dir, string fileName);
        void StoreFileToProject(string dir, string fileName, Stream stream);

        void AddConnection(ConnectionData cd);
        DatabaseProvider GetDbProvider(string connName);
        DatabaseProvider GetDbProvider(ConnectionData cd);
        List<DbObject> GetDataSources();
        List<DbObject> GetDataSourceObjects(DatabaseProvider provider);
        void PopulateDbObjects(DatabaseProvider provider, DbObjectCategory dboName, DbObject parent, bool refresh);

        List<DataSet> ExecuteItem(string moduleName, string itemName, Dictionary<string, string> paramsDic, out string errMsg);
        void ExecuteItem(string moduleName, string itemName, Dictionary<string, string> paramsDic, Stream outputStream, bool crossThread, out string errMsg);
        object ExecuteItemAsObj(string moduleName, string itemName, Dictionary<string, string> paramsDic, out string errMsg);
    }

    /// <summary>
    /// Shorter forms the callers use, built on the members of IProjectService.
    /// </summary>
    public static class ProjectServiceExtensions
    {
        /// <summary>
        /// Loads the item's content without converting it to a data type.
        /// </summary>
        public static bool LoadItem(this IProjectService ips, ProjectItem item)
        {
            return ips.LoadItem(item, null);
        }

        /// <summary>
        /// Stores the content under the module folder, without a preview file.
        /// </summary>
        public static void SaveFile(this IProjectService ips, string folder, string fileName, Stream fileStream)
        {
            ips.SaveFile(folder, fileName, fileStream, null, null);
        }

        /// <summary>
        /// Items at the root of the module folder.
        /// </summary>
        public static DbObjectCollection<DbObject> GetItems(this IProjectService ips, string moduleName)
        {
            return ips.GetItems(moduleName, "");
        }
    }
}
