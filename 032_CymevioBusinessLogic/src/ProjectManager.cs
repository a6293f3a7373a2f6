/*
 * Serves a project kept in a zip archive. A ZipFileManager holds the opened project and carries
 * every file read, write, add and delete, while the project definition supplies items and
 * connections. Connect turns connection data into DatabaseProvider instances and caches them in
 * DbProviders; both GetDbProvider overloads search that cache before connecting again. Archive
 * entries tied to a database are named with a storage prefix (connection name plus current
 * database name), an underscore, and the file name, and the GetFiles overloads filter on that
 * prefix. Item execution is forwarded to the external service in ips_extern.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Data.Project;
using Cymevio.Business.Data.Query;
using Cymevio.Business.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Common.Framework.Compress;
using Cymevio.Common.Gui;
using Cymevio.Common.IO;
using Cymevio.Common.Utility;
using Cymevio.Database.Data;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Scripting.Engine;
using Cymevio.Business.Framework.Project;

namespace Cymevio.Business.Logic
{
    public class ProjectManager : IProjectService, IProjectStorageService, IProgressService
    {
        /// <summary>
        /// Copied onto each provider created by Connect.
        /// </summary>
        public bool ServerUse = false;
        /// <summary>
        /// Target of every ExecuteItem overload and ExecuteItemAsObj. It also serves as the
        /// fallback source for Project and for file reads when FileManager is null.
        /// </summary>
        public IProjectService ips_extern = null;
        /// <summary>
        /// File-dialog filter shared by OpenProject and SaveAsProject.
        /// </summary>
        private const string filter = "Project (*.biproj)|*.biproj";

        public ProjectManager()
        {
            FileManager = new ZipFileManager();
        }
        /// <summary>
        /// Every file operation goes through this archive manager. All constructors assign it, and
        /// the three-argument-plus constructor creates one from sfr when none is passed.
        /// </summary>
        readonly ZipFileManager FileManager;

        [Obsolete()]
        public ProjectManager(string sfr)
        {
            FileManager = new ZipFileManager(sfr);
        }

        public ProjectManager(NProjectDefinition project, ZipFileManager fileManager, IProjectService ips_extern, Form parent, string sfr)
        {
            this.Project = project;
            this.ParentFrame = parent;
            this.ips_extern = ips_extern;
            if (fileManager == null) { FileManager = new ZipFileManager(sfr); } else { FileManager = fileManager; }
        }

        NProjectDefinition _Project;
        /// <summary>
        /// Returns the external service's project when there is no file manager; otherwise it
        /// returns the stored project. The setter always writes the stored field.
        /// </summary>
        public NProjectDefinition Project
        {
            get
            {
                if (FileManager == null)
                {
                    return ips_extern.Project;
                }
                else
                {
                	return _Project;
                }
            }
            set { _Project = value; }
        }

        private string _ProjectFile = string.Empty;
        public string ProjectFile
        {
            get
            {
                return _ProjectFile;
            }
            set
            {
                _ProjectFile = value;
            }
        }
        public string ProjectId = string.Empty;
        /// <summary>
        /// Handed to each new provider as ProjectDbFile in Connect.
        /// </summary>
        public string ProjectDbName = string.Empty;

        /// <summary>
        /// Holds one collection per category name, which GetFiles(provider, dbon) clears and
        /// refills. That call therefore returns the same object for a category each time, and
        /// earlier holders see its contents replaced.
        /// </summary>
        private readonly Dictionary<string, DbObjectCollection<DbObject>> dboDicList = new Dictionary<string, DbObjectCollection<DbObject>>();

        /// <summary>
        /// Filled by Connect and searched by both GetDbProvider overloads. Entries may be null;
        /// both searches skip null entries.
        /// </summary>
        private List<DatabaseProvider> providers = new List<DatabaseProvider>();
        public List<DatabaseProvider> DbProviders
        {
            get { return providers; }
            set { providers = value; }
        }
        public Form ParentFrame { get; private set; }

        public ConnectionData SelectedConnection
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public void Cancel()
        {
        }

        public DbObjectCollection<DbObject> GetItemsFromProject(DatabaseProvider provider, DbObjectCategory dbon, bool refresh)
        {
            return GetFiles(provider, dbon);
        }

        public void StoreFileToProject(string dir, string filName, Stream stream)
        {
            FileManager.UpdateFile(dir, filName, stream);
        }

        /// <summary>
        /// Any exception during extraction is swallowed, and the caller receives null.
        /// </summary>
        public Stream LoadFileFromProject(string dir, string filName)
        {
            try
            {
                return FileManager.ExtractFileAsStream(dir, filName);
            }
            catch (Exception) { }
            return null;
        }

        public void AddConnection()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Produces one SourceData entry, of kind "Connection", for each connection in the project,
        /// in project order.
        /// </summary>
        public List<DbObject> GetDataSources()
        {
            List<DbObject> dataSources = new List<DbObject>();

            foreach (ConnectionData dbo in Project.ConnectionContainer.Connections)
            {
                dataSources.Add(new SourceData(dbo.ConnectionName, "Connection"));
            }

            return dataSources;
        }

        /// <summary>
        /// First looks for a cached provider whose connection string matches, ignoring case, and
        /// binds it to cd. Failing that, if cd is the very same object as one of the project's
        /// connections, it connects it and returns cd.DbProvider, which Connect sets to null on
        /// failure. A connection outside the project yields null.
        /// </summary>
        public DatabaseProvider GetDbProvider(ConnectionData cd)
        {
            if (cd == null)
            {
                return null;
            }
            foreach (DatabaseProvider dp in DbProviders)
            {
                if (dp != null && dp.ConnectionString.Equals(cd.ConnectionString, StringComparison.OrdinalIgnoreCase))
                {
                    cd.DbProvider = dp;
                    return dp;
                }
            }

            foreach (ConnectionData conn in Project.ConnectionContainer.Connections)
            {
                if (conn == cd)
                {
                    Connect(cd);
                    return cd.DbProvider;
                }
            }

            return null;
        }

        /// <summary>
        /// Matches on Id, not ConnectionName, ignoring case. An empty string or "None" gives null,
        /// and an unmatched id throws. Reads the backing field, so it needs a project set by a
        /// constructor or OpenProject.
        /// </summary>
        public ConnectionData GetConnection(string connName)
        {
            if (connName == string.Empty || connName == "None")
            {
                return null;
            }

            foreach (ConnectionData src in _Project.ConnectionContainer.Connections)
            {
                if (src.Id.Equals(connName, StringComparison.OrdinalIgnoreCase))
                {
                    return src;
                }
            }

            throw new Exception("Could not find the connection with Id:" + connName);
        }

        /// <summary>
        /// Lookup runs in two stages. The first is a cached provider whose ConnectionPath matches;
        /// the second is a project connection whose ConnectionName matches, passed to the
        /// ConnectionData overload, which may open a new connection. An empty string, "None", or no
        /// match gives null.
        /// </summary>
        public DatabaseProvider GetDbProvider(string connName)
        {
            if (connName == string.Empty || connName == "None")
            {
                return null;
            }

            #region Target DB Provider

            foreach (DatabaseProvider dp in DbProviders)
            {
                if (dp != null && dp.ConnectionPath.Equals(connName, StringComparison.OrdinalIgnoreCase))
                {
                    return dp;
                }
            }

            #endregion

            foreach (ConnectionData src in Project.ConnectionContainer.Connections)
            {
                if (src.ConnectionName.Equals(connName, StringComparison.OrdinalIgnoreCase))
                {
                    return GetDbProvider(src);
                }
            }

            return null;
        }

        public bool NewProject()
        {
            throw new NotImplementedException();
        }


        /// <summary>
        /// Opens the archive with empty second and third arguments and takes the project from the
        /// file manager. It returns true whenever no exception escapes.
        /// </summary>
        public bool OpenProject(string filePath)
        {
            FileManager.OpenProject(filePath, "",""); 
            this.Project = FileManager.Project;
            return true;
        }

        /// <summary>
        /// Returns false when the dialog returns no file. Otherwise it opens the first selected
        /// file.
        /// </summary>
        public bool OpenProject()
        {
            string[] files = GuiUtil.OpenFile(ParentFrame, filter, false);
            if (files == null || files.Length == 0)
            {
                return false;
            }
            return OpenProject(files[0]);
        }

        /// <summary>
        /// Returns without saving when the dialog gives a null or empty path. The wait cursor is
        /// shown only around the save call.
        /// </summary>
        public void SaveAsProject()
        {
            string filePath = GuiUtil.SaveFile(ParentFrame, "biproj", filter);
            if (filePath == null || filePath.Length == 0)
            {
                return;
            }

            Cursor.Current = Cursors.WaitCursor;
            FileManager.SaveProject(filePath);
            Cursor.Current = Cursors.Default;
        }

        public void ShowProperties(object obj)
        {
            throw new NotImplementedException();
        }

        public void DeleteFile(string folder, string fileName)
        {
            FileManager.DeleteFile(folder, fileName);
        }

        public void DeleteFile(string folder, string fileName, string subFileName)
        {
            FileManager.DeleteFile(folder, fileName, subFileName);
        }

        public void ExtractFile(string folder, string fileName, string targetFilePath)
        {
            if (this.FileManager == null)
            {
                this.ips_extern.ExtractFile(folder, fileName, targetFilePath);
                return;
            }
            FileManager.ExtractFile(folder, fileName, targetFilePath);
        }

        public string GetProjectFile(string folder, string fileName)
        {
            if (this.FileManager == null)
            {
            	return this.ips_extern.GetProjectFile(folder, fileName);
            }
            return FileManager.ExtractFile(folder, fileName);
        }

        public void AddProjectFile(string folder, string fileName, string fileFullPath, bool overwrite)
        {
            FileManager.AddFile(folder, fileName, fileFullPath, overwrite);
        }

        public void AddConnection(ConnectionData cd)
        {
        }

        public void AddProjectFile(string category, string fileName, string fileFullPath)
        {
            FileManager.AddFile(category, fileName, fileFullPath, false);
        }

        /// <summary>
        /// Any failure comes from the file manager's extraction. TryToGetFile below calls the file
        /// manager's TryToExtractFile variant instead.
        /// </summary>
        public Stream GetFile(string folder, string fileName)
        {
            if (this.FileManager == null)
            {
                return this.ips_extern.GetFile(folder, fileName);
            }
            return FileManager.ExtractFileAsStream(folder, fileName);
        }

        public Stream TryToGetFile(string folder, string fileName)
        {
            if (this.FileManager == null)
            {
                return this.ips_extern.TryToGetFile(folder, fileName);
            }
            return FileManager.TryToExtractFile(folder, fileName);
        }

        public void SaveFile(string folder, string fileName, Stream fileFullPath, string subFileName, Stream subFilePath)
        {
            FileManager.UpdateFile(folder, fileName, fileFullPath, subFileName, subFilePath);
        }

        public void AddFile(string folder, string fileName, Stream filefullpath, string subFileName, Stream subFilePath)
        {
            FileManager.AddFile(folder, fileName, filefullpath, subFileName, subFilePath);
        }

        public DbObjectCollection<DbObject> Items
        {
            get { return _Project.Items; }
        }

        /// <summary>
        /// Reads the backing field directly, so, like Items and GetItems, it has no fallback to
        /// ips_extern.
        /// </summary>
        public ProjectItem GetProjectItem(string moduleName, string itemName)
        {
            return _Project.GetProjectItem(moduleName, itemName);
        }

        public DbObjectCollection<DbObject> GetItems(string moduleName, string folder)
        {
            return _Project.GetItems(moduleName, folder);
        }

        public ProjectItem AddItem(string moduleName, Type dataType, List<ProviderType> pList, string contents, DataSourceOption reqDbProvider, string ext, Image img)
        {
            return null;
        }

        public ProjectItem AddItem<T>(string moduleName, List<ProviderType> pList, DataSourceOption reqDbProvider, string ext) where T : class
        {
            return null;
        }
        
        /// <summary>
        /// A null item is ignored. Otherwise the item's data is written to the archive under its
        /// module and name, with PreviewName as the sub-file name and no sub-file stream, before
        /// the item joins Items.
        /// </summary>
        public void AddItem(ProjectItem item)
        {
            if (item == null)
            {
                return;
            }
            FileManager.AddFile(item.ModuleName, item.Name, item.DataAsStream, item.PreviewName, null);
            this.Items.Add(item);
        }

        public ProjectItem AddItemAndControl<T>(string moduleName, object data, DataSourceOption reqDbProvider, string ext, Image img) where T : class
        {
            return null;
        }

        public void SaveProject()
        {
            FileManager.SaveProject();


        }

        /// <summary>
        /// Collects the provider's tables, then queries, then stored procedures from its current
        /// database, followed by the project items in the "Datasets" module and folder. A null
        /// provider yields only the project items.
        /// </summary>
        public List<DbObject> GetDataSourceObjects(DatabaseProvider provider)
        {
            List<DbObject> dataSources = new List<DbObject>();

            if (provider != null)
            {
                foreach (DbObject item in provider.CurrentDatabase[DbObjectType.Table])
                {
                    dataSources.Add(item);
                }

                foreach (DbObject item in provider.CurrentDatabase[DbObjectType.Query])
                {
                    dataSources.Add(item);
                }

                foreach (DbObject item in provider.CurrentDatabase[DbObjectType.StoredProcedure])
                {
                    dataSources.Add(item);
                }
            }


            foreach (ProjectItem item in this.GetItems("Datasets", "Datasets"))
            {
                dataSources.Add(item);
            }

            return dataSources;
        }

        public void PopulateDbObjects(DatabaseProvider provider, DbObjectCategory dboName, DbObject parent, bool refresh)
        {
            throw new NotImplementedException();
        }

        public ConnectionData ActiveConnection
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public bool LoadItem(ProjectItem item, System.Type dataType)
        {
            throw new NotImplementedException();
        }

        public ProjectItem AddItemAndControl<T>(string moduleName, Type dataType, DataSourceOption dsoption, string ext, Image img) where T : class
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Retrieves the list of file names stored in the given project folder for the provided Database.
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="folder"></param>
        /// <param name="ext"></param>
        /// <returns></returns>
        public List<string> GetFiles(DatabaseProvider provider, string folder, string ext)
        {
            string uniqueStorageName = GetUniqueStorageName(provider);
            List<string> fileList = new List<string>();

            using (IonicZip zip = new IonicZip())
            {
                foreach (string fileName in zip.GetFiles(this.Project.ProjectFilePath, folder))
                {
                    try
                    {
                        string tempFileName = (fileName.Substring(fileName.IndexOf('/') + 1));
                        string storageName = FileUtility.RemoveInvalidChars(tempFileName.Substring(0, tempFileName.IndexOf('_')));
                        string fileNameOnly = tempFileName.Substring(tempFileName.IndexOf('_') + 1);
                        
                        if (storageName.Equals(uniqueStorageName))
                        {
                            fileList.Add(fileNameOnly);
                        }
                    }
                    catch (Exception) { }
                }
            }

            return fileList;
        }

        /// <summary>
        /// Builds the "storage_file" form that both GetFiles overloads split apart again.
        /// </summary>
        private string GetStorageFileName(DatabaseProvider provider, string fileName)
        {
            return FileUtility.RemoveInvalidChars(GetUniqueStorageName(provider) + "_" + fileName);
        }

        /// <summary>
        /// Concatenates the connection name and current database name without a separator, e.g.
        /// "Conn" and "Db" give "ConnDb". It needs provider.ConnectionData to be set.
        /// </summary>
        private string GetUniqueStorageName(DatabaseProvider provider)
        {
            return FileUtility.RemoveInvalidChars(provider.ConnectionData.ConnectionName + provider.CurrentDatabaseName);
        }

        /// <summary>
        /// Uses the same parsing as the overload above, but skips entries without '_' explicitly.
        /// Each match becomes a DbSchemaObject that copies the category's image and type, points
        /// back to the category, and takes the provider's current database as its catalog.
        /// </summary>
        public DbObjectCollection<DbObject> GetFiles(DatabaseProvider provider, DbObjectCategory dbon)
        {
            string uniqueStorageName = GetUniqueStorageName(provider);

            DbObjectCollection<DbObject> fileList;
            if (!dboDicList.TryGetValue(dbon.Name, out fileList))
            {
                fileList = new DbObjectCollection<DbObject>();
                dboDicList[dbon.Name] = fileList;
            }
            fileList.Clear();

            using (IonicZip zip = new IonicZip())
            {
                foreach (string fileName in zip.GetFiles(this.Project.ProjectFilePath, dbon.Name))
                {
                    try
                    {
                        string tempFileName = (fileName.Substring(fileName.IndexOf('/') + 1));
                        int IndexOf = tempFileName.IndexOf('_');
                        if (IndexOf == -1)
                        {
                            continue;
                        }
                        string storageName = FileUtility.RemoveInvalidChars(tempFileName.Substring(0, IndexOf));
                        string fileNameOnly = tempFileName.Substring(tempFileName.IndexOf('_') + 1);

                        if (storageName.Equals(uniqueStorageName))
                        {
                            DbSchemaObject dbo = new DbSchemaObject();
                            dbo.Image = dbon.Image;
                            dbo.Name = fileNameOnly;
                            dbo.ParentObjectName = dbon;
                            dbo.DbObjectType = dbon.DbObjectType; 
                            dbo.Catalog = provider.CurrentDatabaseName;
                            fileList.Add(dbo);
                        }
                    }
                    catch (Exception) { }
                }
            }

            return fileList;
        }

        /// <summary>
        /// Counts upward from 1 until a name is free. For example, "Report" with ".sql", when
        /// "Report1.sql" and "Report2.sql" exist, gives "Report3.sql". Names are compared with the
        /// prefix-stripped names that GetFiles returns for this provider.
        /// </summary>
        public string GetUniqueFileName(DatabaseProvider provider, string fileNameNoExt, string folder, string ext)
        {
            string uniqueName = fileNameNoExt + "1" + ext;

            List<string> fileList = GetFiles(provider, folder, ext);

            int index = 1;
            while (fileList.Contains(uniqueName))
            {
                index++;
                uniqueName = fileNameNoExt + index.ToString() + ext;
            }

            return uniqueName;
        }

        public void AddAnaItem(ProjectItem item)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Creates the provider outside the try, so a failure there propagates. The provider and cd
        /// are linked before connecting so that the failure path can unlink them. ProjectDirPath is
        /// set, with a trailing backslash, only when the project has a file path. After a
        /// successful connect, cd takes the provider's connection string and the provider joins
        /// DbProviders. On failure, the provider is released, cd is cleared, and the method returns
        /// false.
        /// </summary>
        public bool Connect(ConnectionData cd)
        {
            if (cd == null)
            {
                return false;
            }

            DatabaseProvider newProvider = ProviderFactory.CreateProvider(cd.ProviderType);

            try
            {

                newProvider.ConnectionData = cd;
                cd.DbProvider = newProvider;
                if (this.Project.ProjectFilePath != string.Empty) { newProvider.ProjectDirPath = Path.GetDirectoryName(this.Project.ProjectFilePath) + "\\"; }
                newProvider.ProjectDbFile = ProjectDbName;
                newProvider.ServerUse = ServerUse;
                newProvider.Connect(cd.ConnectionString, true);
                cd.IsConnected = true;
                cd.ConnectionString = newProvider.ConnectionString;
                DbProviders.Add(cd.Provider);
            }
            catch (Exception exp)
            {
                OnConnectionError(exp, newProvider);
                cd.DbProvider = null;
                cd.IsConnected = false;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Releases a provider whose connection failed; a null provider is ignored.
        /// </summary>
        private void OnConnectionError(Exception exp, DatabaseProvider provider)
        {
            if (provider != null)
            {
                provider.Dispose();
                provider.Disconnect();
            }
        }

        /// <summary>
        /// Disconnects and then disposes the given provider; a null provider is ignored.
        /// </summary>
        public void Disconnect(DatabaseProvider provider)
        {
            if (provider == null)
            {

                return;
            }

            provider.Disconnect();
            provider.Dispose();
            provider = null;
        }

        public bool Connect()
        {
            throw new NotImplementedException();
        }

        public void EditConnection(ConnectionData cd)
        {
            throw new NotImplementedException();
        }

        public void PopulateTables()
        {
            throw new NotImplementedException();
        }


        public void RemoveAnaItem(ProjectItem item)
        {
            throw new NotImplementedException();
        }

        public void UpdateProjectFile(string folder, string fileName, string filePath)
        {
            FileManager.UpdateFile(folder, fileName, filePath);
        }

        public List<DbObject> GetItemsFromProject(DbObjectCategory dbon, bool refresh)
        {
            throw new NotImplementedException();
        }

        public void PopulateDbObjects(DbObjectCategory dboName, DbObject parent, bool refresh)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns true whenever FileManager.CheckPassword returns normally; any failure can reach
        /// the caller only as an exception from that call.
        /// </summary>
        public bool CheckPassword(string projectFile, string password)
        {
            FileManager.CheckPassword(projectFile, password);
            return true;
        }

        public string GetFileContent(string folder, string fileName)
        {
            return FileManager.ExtractFileAsString(folder, fileName);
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

        /// <summary>
        /// Forwards to ips_extern and throws NotImplementedException when none is set. The same
        /// holds for the overloads below, and the stream overload without crossThread passes false.
        /// </summary>
        public List<DataSet> ExecuteItem(string moduleName, string itemName, Dictionary<string, string> paramsDic, out string errMsg)
        {
            if (this.ips_extern == null)
                throw new NotImplementedException();
            
            return ips_extern.ExecuteItem(moduleName, itemName, paramsDic, out errMsg);
        }

        public object ExecuteItemAsObj(string moduleName, string itemName, Dictionary<string, string> paramsDic, out string errMsg)
        {
            if (this.ips_extern == null)
                throw new NotImplementedException();
            
            return ips_extern.ExecuteItemAsObj(moduleName, itemName, paramsDic, out errMsg);
        }

        public void ExecuteItem(string moduleName, string itemName, Dictionary<string, string> paramsDic, Stream outputStream, out string errMsg)
        {
            if (this.ips_extern == null)
                throw new NotImplementedException();

            ips_extern.ExecuteItem(moduleName, itemName, paramsDic, outputStream, false, out errMsg);
        }

        public void ExecuteItem(string moduleName, string itemName, Dictionary<string, string> paramsDic, Stream outputStream, bool crossThread, out string errMsg)
        {
            if (this.ips_extern == null)
                throw new NotImplementedException();

            ips_extern.ExecuteItem(moduleName, itemName, paramsDic, outputStream, crossThread, out errMsg);
        }
    }
}
