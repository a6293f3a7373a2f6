/*
 * Gives dashboard controls a project service that can read project files either from an open
 * project archive or from another project service it wraps. The ZipFileManager passed at
 * construction picks the mode. When it is non-null, file reads and writes go to the archive and
 * Project returns the definition given to the constructor. When it is null, file reads and Project
 * are forwarded to the wrapped service. Data source, provider and project item lookups always go
 * to the wrapped service in either mode. Connection lookup and item lists read the Project
 * property, so they follow whichever source that property resolves to.
 */
using Cymevio.Business.Data.Project;
using Cymevio.Business.Framework;
using Cymevio.Business.Framework.Project;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

#pragma warning disable


namespace Cymevio.Dashboard.Controls.Logic
{
    /// <summary>
    /// It is the service implementation of IProjectService. It holds project information and datamodel and other information about project
    /// </summary>
    public class ProjectService : IProjectService, IProjectStorageService
    {
        /// <summary>
        /// Backing store for Project, but the getter returns it only while ZipFileManager is
        /// non-null.
        /// </summary>
        internal NProjectDefinition _Project;

        /// <summary>
        /// Wrapped service. File reads and Project fall back to it when there is no archive, and
        /// data source, provider and project item calls always go to it.
        /// </summary>
        internal IProjectService ips;
        /// <summary>
        /// Archive holding the project's files. Whether it is null decides every read path, and it
        /// is set only here and in the constructor.
        /// </summary>
        internal ZipFileManager ZipFileManager;

        /// <summary>
        /// Project is assigned through its setter, which only stores the value. In delegation mode
        /// the definition is kept but never returned, because the getter then reads ips.Project.
        /// </summary>
        public ProjectService(ZipFileManager ZipFileManager, IProjectService ips, NProjectDefinition project)
        {
            this.Project = project;
            this.ZipFileManager = ZipFileManager;
            this.ips = ips;
        }


        public ConnectionData SelectedConnection
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Resolves the active project definition. With an archive it is the one passed in; without
        /// one it is ips.Project, which needs ips to be non-null.
        /// </summary>
        public NProjectDefinition Project
        {
            get
            {
                if (ZipFileManager == null)
                    return ips.Project;

                return _Project;
            }

            set
            {
                _Project = value;
            }
        }

        /// <summary>
        /// Returns the file as a stream. Reads it from the project archive if there is one, otherwise from the underlying project service.
        /// </summary>
        public Stream GetFile(string folder, string fileName)
        {
            // Forwards to the wrapped service when there is no archive; otherwise extracts
            // folder/fileName from the archive as a stream.
            if (ZipFileManager == null)
                return ips.GetFile(folder, fileName);
            return ZipFileManager.ExtractFileAsStream(folder, fileName);
        }
        /// <summary>
        /// Uses the same dispatch as GetFile, but returns the file's contents as a string instead
        /// of a stream.
        /// </summary>
        public string GetFileContent(string folder, string fileName)
        {
            if (ZipFileManager == null)
                return ips.GetFileContent(folder, fileName);
            return ZipFileManager.ExtractFileAsString(folder, fileName);
        }


        /// <summary>
        /// Tries to get the file from the project archive if there is one, otherwise from the underlying project service.
        /// </summary>
        /// <param name="folder">the project folder. Ex Components or Filters</param>
        /// <param name="fileName">the file name. Ex component.xml</param>
        /// <returns>Stream of the file</returns>
        public Stream TryToGetFile(string folder, string fileName)
        {
            // Uses the same dispatch as GetFile, but calls the "try" variants, e.g. folder
            // "Components" and fileName "component.xml" go to TryToExtractFile when an archive is
            // open.
            if (ZipFileManager == null)
                return ips.TryToGetFile(folder, fileName);
            return ZipFileManager.TryToExtractFile(folder, fileName);
        }

        public void ExtractFile(string category, string fileName, string targetFilePath)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Unlike the reads, this has no fallback to ips: an archive must be open. The main file
        /// stream and the sub-file stream are both handed to the archive's update in one call.
        /// </summary>
        public void SaveFile(string folder, string fileName, Stream fileFullPath, string subFileName, Stream subFilePath)
        {
            ZipFileManager.UpdateFile(folder, fileName, fileFullPath, subFileName, subFilePath);
        }


        /// <summary>
        /// Adds rather than updates the main file and its sub-file in the archive, and needs an
        /// open archive just like SaveFile.
        /// </summary>
        public void AddFile(string folder, string fileName, Stream filefullpath, string subFileName, Stream subFilePath)
        {
            ZipFileManager.AddFile(folder, fileName, filefullpath, subFileName, subFilePath);
        }


        public bool NewProject()
        {
            throw new NotImplementedException();
        }

        public bool OpenProject(string filePath)
        {
            throw new NotImplementedException();
        }

        public bool OpenProject()
        {
            throw new NotImplementedException();
        }

        public void SaveAsProject()
        {
            throw new NotImplementedException();
        }

        public void SaveProject()
        {
            throw new NotImplementedException();
        }

        public void ShowProperties(object obj)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Reads from Project, so it lists the archive's definition or the wrapped service's one
        /// depending on ZipFileManager.
        /// </summary>
        public DbObjectCollection<DbObject> Items
        {
            get { return Project.Items; }
        }

        /// <summary>
        /// Item lookup by module and folder is left to the resolved Project definition.
        /// </summary>
        public DbObjectCollection<DbObject> GetItems(string moduleName, string folder)
        {
            return Project.GetItems(moduleName, folder);
        }

        /// <summary>
        /// Scans the resolved project's connections in order and returns the first whose Id matches
        /// ignoring case, so "Main" finds an entry stored as "MAIN". If nothing matches, a plain
        /// Exception naming the requested id is thrown rather than null returned.
        /// </summary>
        public ConnectionData GetConnection(string connId)
        {
            foreach (ConnectionData c in Project.ConnectionContainer.Connections)
            {
                if (c.Id.Equals(connId, StringComparison.OrdinalIgnoreCase))
                    return c;
            }
            throw new Exception("Could not find the connection with Id:" + connId);
        }

        /// <summary>
        /// Always delegated to ips, even when an archive is open, so ips must be non-null for this
        /// to work.
        /// </summary>
        public List<DbObject> GetDataSources()
        {
            return ips.GetDataSources();
        }

        /// <summary>
        /// Delegated to ips, which lists the objects exposed by the given provider.
        /// </summary>
        public List<DbObject> GetDataSourceObjects(DatabaseProvider provider)
        {
            return ips.GetDataSourceObjects(provider);
        }

        /// <summary>
        /// Provider creation for a connection is left to the wrapped service.
        /// </summary>
        public DatabaseProvider GetDbProvider(ConnectionData condata)
        {
            return ips.GetDbProvider(condata);
        }

        /// <summary>
        /// Same as the overload above, but looks up by connection id. Note that this goes through
        /// ips, not through the GetConnection scan above.
        /// </summary>
        public DatabaseProvider GetDbProvider(string connId)
        {
            return ips.GetDbProvider(connId);
        }

        /// <summary>
        /// Delegated to ips in both modes, so in archive mode the item comes from the wrapped
        /// service, not from the archive's project definition.
        /// </summary>
        public Business.Data.Base.ProjectItem GetProjectItem(string moduleName, string itemName)
        {
            return ips.GetProjectItem(moduleName, itemName);
        }

        public DbObjectCollection<DbObject> GetItemsFromProject(DatabaseProvider provider, DbObjectCategory dbon, bool refresh)
        {
            throw new NotImplementedException();
        }

        public void PopulateDbObjects(DatabaseProvider provider, DbObjectCategory dboName, DbObject parent, bool refresh)
        {
            throw new NotImplementedException();
        }

        public Stream LoadFileFromProject(string dir, string filName)
        {
            throw new NotImplementedException();
        }

        public void StoreFileToProject(string dir, string filName, Stream stream)
        {
            throw new NotImplementedException();
        }

        public ConnectionData ActiveConnection
        {
            get { throw new NotImplementedException(); }
        }

        public bool LoadItem(Business.Data.Base.ProjectItem item, Type dataType)
        {
            throw new NotImplementedException();
        }

        public void AddConnection(ConnectionData cd)
        {
            throw new NotImplementedException();
        }

        public void PopulateTables()
        {
            throw new NotImplementedException();
        }

        public void RemoveAnaItem(Business.Data.Base.ProjectItem item)
        {
            throw new NotImplementedException();
        }

        public bool AddItem<T>(string moduleName, object data, DataSourceOption reqProvider, string ext, Image img) where T : class
        {
            throw new NotImplementedException();
        }

        public void EditConnection(ConnectionData cd)
        {
            throw new NotImplementedException();
        }

        public void AddAnaItem(Business.Data.Base.ProjectItem item)
        {
            throw new NotImplementedException();
        }

        public void AddConnection()
        {
            throw new NotImplementedException();
        }

        public void AddItem(Business.Data.Base.ProjectItem item)
        {
            throw new NotImplementedException();
        }

        public Business.Data.Base.ProjectItem AddItem(string moduleName, Type dataType, List<ProviderType> pList, string contents, DataSourceOption dsoption, string ext, Image img)
        {
            throw new NotImplementedException();
        }

        public Business.Data.Base.ProjectItem AddItem<T>(string moduleName, List<ProviderType> pList, DataSourceOption reqProvider, string ext) where T : class
        {
            throw new NotImplementedException();
        }

        public void AddProjectFile(string category, string fileName, string fileFullPath)
        {
            throw new NotImplementedException();
        }

        public bool Connect(ConnectionData cd)
        {
            throw new NotImplementedException();
        }

        public bool Connect()
        {
            throw new NotImplementedException();
        }

        public void DeleteFile(string category, string fileName, string subFileName)
        {
            throw new NotImplementedException();
        }

        public void DeleteFile(string category, string fileName)
        {
            throw new NotImplementedException();
        }

        public string GetProjectFile(string category, string fileName)
        {
            throw new NotImplementedException();
        }

        public void GetProjectFile(string category, string fileName, string filePath)
        {
            throw new NotImplementedException();
        }

        public Business.Data.Base.ProjectItem AddItemAndControl<T>(string moduleName, Type dataType, DataSourceOption dsoption, string ext, Image img) where T : class
        {
            throw new NotImplementedException();
        }

        public Business.Data.Base.ProjectItem AddItemAndControl<T>(string moduleName, object data, DataSourceOption dsoption, string ext, Image img) where T : class
        {
            throw new NotImplementedException();
        }

        public bool CheckPassword(string projectFile, string password)
        {
            throw new NotImplementedException();
        }

        public List<DataSet> ExecuteItem(string moduleName, string itemName, Dictionary<string, string> paramsDic, out string errMsg)
        {
            throw new NotImplementedException();
        }

        public object ExecuteItemAsObj(string moduleName, string itemName, Dictionary<string, string> paramsDic, out string errMsg)
        {
            throw new NotImplementedException();
        }

        public void AddFiles(string[] files, bool preserveDirHierarchy, string directoryPathInArchive)
        {
            throw new NotImplementedException();
        }

        public DbObjectCollection<DbObject> GetFiles(string directoryPathInArchive)
        {
            throw new NotImplementedException();
        }

        public void AddDirectory(string directoryPath, string directoryName, string topDirectoryPath)
        {
            throw new NotImplementedException();
        }

        public void AddDirectory(string directoryName)
        {
            throw new NotImplementedException();
        }

        public void ExecuteItem(string moduleName, string itemName, Dictionary<string, string> paramsDic, Stream outputStream, out string errMsg)
        {
            throw new NotImplementedException();
        }

        public void ExecuteItem(string moduleName, string itemName, Dictionary<string, string> paramsDic, Stream outputStream, bool crossThread, out string errMsg)
        {
            throw new NotImplementedException();
        }
    }
}
