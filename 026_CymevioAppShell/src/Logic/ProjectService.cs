/*
 * Keeps one open project archive behind a ZipFileManager and exposes its definition, items,
 * connections and raw entries to the rest of the shell. Every delegating member reads whichever
 * manager is current when it is called. Opening or creating a project builds a new manager, swaps
 * it in only once that succeeds, and then raises ProjectOpened. Items are written to and read from
 * the archive folder given by their directory path, or by their module name when that is empty.
 * Running an item finds its module by name, loads the item with that module's data type, and turns
 * any exception into an error message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Data.Project;
using Cymevio.Business.Framework;
using Cymevio.Business.Framework.Project;
using Cymevio.Business.Logic;
using Cymevio.Common.Data;
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Common.Gui;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;

namespace Cymevio.App.Shell.Logic
{
    /// <summary>
    /// The shell's project: the project archive (a zip holding Project.xml and one entry per
    /// item, under the item's module or folder) and its definition with items and connections.
    /// </summary>
    public class ProjectService : IProjectService
    {
        private readonly AppInfo appInfo;
        private readonly IMessageService ims;
        /// <summary>
        /// Replaced as a whole by OpenProject and NewProject, so members that delegate to it follow
        /// the most recently opened project.
        /// </summary>
        private ZipFileManager files = new ZipFileManager();

        public ProjectService(AppInfo appInfo, IMessageService ims)
        {
            this.appInfo = appInfo;
            this.ims = ims;
            // ObjectDataProvider.ProjectFiles is a static member that gets the GetFile method
            // group; GetFile reads the files field at each call, so it serves the current archive
            // even after another project is opened.
            ObjectDataProvider.ProjectFiles = GetFile;
        }

        /// <summary>
        /// A project was created or opened.
        /// </summary>
        public event EventHandler ProjectOpened;

        public IConnectionService ConnectionService { get; set; }

        public NProjectDefinition Project
        {
            get { return files.Project; }
        }

        public DbObjectCollection<DbObject> Items
        {
            // The definition's own collection, so adding or removing here changes what Project.xml
            // holds when it is next saved.
            get { return Project.Items; }
        }

        public ConnectionData ActiveConnection
        {
            // Null while no ConnectionService is set or it has no active connection; AddItem then
            // gives new items no data source.
            get { return ConnectionService != null ? ConnectionService.ActiveConnection : null; }
        }

        public string ProjectFile
        {
            get { return files.CurrentProjectFilePath; }
        }

        public void OpenProject(string projectFile, string password)
        {
            // The new manager is opened before it replaces files, so if OpenProject throws, the
            // previous project stays current and ProjectOpened is not raised.
            var manager = new ZipFileManager { AddDefaultDataConnection = appInfo.AddDefaultDataConnection };
            manager.OpenProject(projectFile, password);
            files = manager;
            ProjectOpened?.Invoke(this, EventArgs.Empty);
        }

        public void NewProject(string projectFile, string password)
        {
            var manager = new ZipFileManager { AddDefaultDataConnection = appInfo.AddDefaultDataConnection };
            manager.NewProject(projectFile, password);
            // The name keeps the extension: "C:\Work\Sales.prj" gives ProjectName "Sales.prj".
            manager.Project.ProjectFilePath = projectFile;
            manager.Project.ProjectName = Path.GetFileName(projectFile);
            files = manager;
            ProjectOpened?.Invoke(this, EventArgs.Empty);
        }

        public bool NewProject()
        {
            string file = GuiUtil.SaveFile(null, appInfo.ProjectFilterExt, appInfo.ProjectFilterSave);
            // A cancelled or empty save dialog returns false and leaves the current project open.
            if (string.IsNullOrEmpty(file))
                return false;
            NewProject(file, string.Empty);
            return true;
        }

        public void SaveProject()
        {
            files.SaveProject();
        }

        public void SaveAsProject()
        {
            string file = GuiUtil.SaveFile(null, appInfo.ProjectFilterExt, appInfo.ProjectFilterSave);
            if (string.IsNullOrEmpty(file))
                return;
            // When the target differs (full paths compared ignoring case), the current archive is
            // copied over it before saving there; copying a file onto itself would make File.Copy
            // throw, hence the check.
            if (File.Exists(files.CurrentProjectFilePath) && !string.Equals(Path.GetFullPath(file), Path.GetFullPath(files.CurrentProjectFilePath), StringComparison.OrdinalIgnoreCase))
                File.Copy(files.CurrentProjectFilePath, file, true);
            files.SaveProject(file);
            Project.ProjectFilePath = file;
        }

        public bool CheckPassword(string projectFile, string password)
        {
            return files.CheckPassword(projectFile, password);
        }

        public ProjectItem GetProjectItem(string moduleName, string itemName)
        {
            return Project.GetProjectItem(moduleName, itemName);
        }

        public DbObjectCollection<DbObject> GetItems(string moduleName, string folder)
        {
            return Project.GetItems(moduleName, folder);
        }

        public DbObjectCollection<DbObject> GetFiles(string directoryPathInArchive)
        {
            return files.GetFiles(directoryPathInArchive);
        }

        private static string Folder(ProjectItem item)
        {
            // An item of module "Report" with no DirectoryPath is stored under "Report"; one with
            // DirectoryPath "Report/Sales" is stored under that path instead.
            return string.IsNullOrEmpty(item.DirectoryPath) ? item.ModuleName : item.DirectoryPath;
        }

        /// <summary>
        /// Adds the item; its content (DataAsStream, or Data written as XML) and preview go into
        /// the archive. Folders and linked files have no content in the archive.
        /// </summary>
        public void AddItem(ProjectItem item)
        {
            // A null item is ignored, with nothing added or saved.
            if (item == null)
                return;
            // Folders and linked files are only registered in the definition; they get no content
            // entry.
            if (item.DbObjectType != DbObjectType.Folder && !item.FileLink)
            {
                Stream content = item.DataAsStream;
                // DataAsStream wins; otherwise string Data becomes UTF-8 bytes, replacing the
                // stream made on the line below, and any other Data is XML-serialised by its
                // runtime type.
                if (content == null && item.Data != null)
                {
                    content = new MemoryStream();
                    if (item.Data is string)
                        content = new MemoryStream(Encoding.UTF8.GetBytes((string)item.Data));
                    else
                        new XmlSerializer(item.Data.GetType()).Serialize(content, item.Data);
                }
                // Serialising leaves the position at the end, so it is rewound for UpdateFile to
                // read the whole content.
                if (content != null)
                    content.Position = 0;
                Stream preview = null;
                // The preview is stored as PNG, and its entry name is passed only when a preview
                // exists.
                if (item.PreviewImage != null)
                {
                    preview = new MemoryStream();
                    item.PreviewImage.Save(preview, System.Drawing.Imaging.ImageFormat.Png);
                    preview.Position = 0;
                }
                // An item with neither stream nor Data still gets an empty entry, so LoadItem
                // finds it later.
                files.UpdateFile(Folder(item), item.Name, content ?? new MemoryStream(), preview != null ? item.PreviewName : null, preview);
            }
            // Clears the New status set by the other AddItem overload once the content is stored.
            item.ItemStatus = ProjectItem.Status.None;
            // The Contains check lets an existing item be added again to rewrite its content
            // without creating a duplicate entry in Items.
            if (!Items.Contains(item))
                Items.Add(item);
            // The archive is saved after every add.
            files.SaveProject();
        }

        /// <summary>
        /// A new item of a module, named after the module and numbered ("Report1.rep"), whose
        /// content is the given text. It gets the active connection as data source unless the
        /// command needs none.
        /// </summary>
        public ProjectItem AddItem(string moduleName, Type dataType, List<ProviderType> pList, string contents, DataSourceOption dsoption, string ext, Image img)
        {
            string name = NewItemName(moduleName, ext);
            var item = new ProjectItem
            {
                ModuleName = moduleName,
                Name = name,
                Extension = ext,
                FilePath = NProjectDefinition.ProjectFilePathExt + moduleName + Path.DirectorySeparatorChar + name,
                ItemStatus = ProjectItem.Status.New,
                DataAsStream = new MemoryStream(Encoding.UTF8.GetBytes(contents ?? string.Empty))
            };
            var active = ActiveConnection;
            // A data source is given only when there is an active connection, the option is not
            // Never or NoDataSource, and the provider list is null, empty or contains the active
            // connection's provider type; with a list of one other type, no data source is set.
            if (active != null && dsoption != DataSourceOption.Never && dsoption != DataSourceOption.NoDataSource
                && (pList == null || pList.Count == 0 || pList.Contains(active.ProviderType)))
            {
                item.DataSource = active.ConnectionName;
                item.DbProvider = active.DbProvider;
            }
            AddItem(item);
            return item;
        }

        /// <summary>
        /// The first free name of the module's numbered items ("Report1.rep", "Report2.rep", ...).
        /// </summary>
        public string NewItemName(string moduleName, string ext)
        {
            int n = 1;
            // Counts up from 1 to the first free number: with "Report1.rep" and "Report2.rep"
            // present it returns "Report3.rep"; with only "Report2.rep" present it returns
            // "Report1.rep".
            while (GetProjectItem(moduleName, moduleName + n + ext) != null)
                n++;
            return moduleName + n + ext;
        }

        /// <summary>
        /// Reads the item's content into DataAsStream, and into Data as an object of dataType
        /// when one is given (its text for string). A linked item is read from its file.
        /// </summary>
        public bool LoadItem(ProjectItem item, Type dataType)
        {
            try
            {
                // An item the project doesn't hold (a run of Running Lists) has nothing stored:
                // it keeps the data it has in memory.
                if (!item.FileLink && !Items.Contains(item))
                    return true;
                // The content is copied into memory so the item keeps it after the archive stream
                // is disposed.
                var ms = new MemoryStream();
                if (item.FileLink)
                {
                    // A linked item is read from its file on disk, through FullPath.
                    byte[] bytes = File.ReadAllBytes(item.FullPath);
                    ms.Write(bytes, 0, bytes.Length);
                }
                else
                {
                    using (Stream s = files.ExtractFileAsStream(Folder(item), item.Name))
                        s.CopyTo(ms);
                }
                ms.Position = 0;
                item.DataAsStream = ms;
                if (dataType == typeof(string))
                    item.Data = new StreamReader(new MemoryStream(ms.ToArray()), Encoding.UTF8).ReadToEnd();
                // An editor's text (a data set, a script) saved as it is: its file info, as ExecuteItem gives a new one.
                else if (dataType == typeof(FileInfoData))
                    item.Data = new FileInfoData(item.Name, new StreamReader(new MemoryStream(ms.ToArray()), Encoding.UTF8).ReadToEnd()) { FilePath = item.FilePath };
                // A custom-serialized type (a diagram's zip) is read from DataAsStream by its own command.
                else if (dataType != null && !typeof(ICustomSerialization).IsAssignableFrom(dataType) && ms.Length > 0)
                {
                    // Deserialising moves ms to its end, so it is rewound for DataAsStream; an
                    // empty entry leaves Data as it was.
                    item.Data = new XmlSerializer(dataType).Deserialize(ms);
                    ms.Position = 0;
                }
                if (item.DbProvider == null && !string.IsNullOrEmpty(item.DataSource))
                    item.DbProvider = GetDbProvider(item.DataSource);
                return true;
            }
            catch (Exception ex)
            {
                // Errors are shown here and reported as false; LoadedItem turns that false into an
                // exception for the ExecuteItem callers.
                ims.ShowErrorDialog("Could not load '" + item.Name + "'.", ex);
                return false;
            }
        }

        public Stream GetFile(string folder, string fileName)
        {
            return files.ExtractFileAsStream(folder, fileName);
        }

        public Stream TryToGetFile(string folder, string fileName)
        {
            return files.TryToExtractFile(folder, fileName);
        }

        public string GetFileContent(string folder, string fileName)
        {
            return files.ExtractFileAsString(folder, fileName);
        }

        /// <summary>
        /// The file extracted into the temp folder; its path.
        /// </summary>
        public string GetProjectFile(string folder, string fileName)
        {
            // The target depends only on the file name, so items with the same name in different
            // folders extract to the same temp path.
            string target = Path.Combine(Path.GetTempPath(), fileName);
            files.ExtractFile(folder, fileName, target);
            return target;
        }

        public void ExtractFile(string folder, string fileName, string targetFilePath)
        {
            files.ExtractFile(folder, fileName, targetFilePath);
        }

        public void SaveFile(string folder, string fileName, Stream fileStream, string subFileName, Stream subFileStream)
        {
            files.UpdateFile(folder, fileName, fileStream, subFileName, subFileStream);
        }

        public void DeleteFile(string folder, string fileName)
        {
            files.DeleteFile(folder, fileName);
        }

        public void DeleteFile(string folder, string fileName, string subFileName)
        {
            files.DeleteFile(folder, fileName, subFileName);
        }

        public void AddDirectory(string directoryName)
        {
            files.AddDirectory(directoryName);
        }

        public void AddDirectory(string directoryPath, string directoryName, string topDirectoryPath)
        {
            files.AddDirectory(directoryPath, directoryName, topDirectoryPath);
        }

        public Stream LoadFileFromProject(string dir, string fileName)
        {
            // The same call as TryToGetFile.
            return files.TryToExtractFile(dir, fileName);
        }

        public void StoreFileToProject(string dir, string fileName, Stream stream)
        {
            files.UpdateFile(dir, fileName, stream);
        }

        public void AddConnection(ConnectionData cd)
        {
            // Marks the project dirty without saving the archive; the list has no check for a
            // duplicate connection name.
            Project.ConnectionContainer.Connections.Add(cd);
            Project.IsDirty = true;
        }

        public DatabaseProvider GetDbProvider(string connName)
        {
            // The first connection whose name matches ignoring case; null when none does.
            var cd = Project.ConnectionContainer.Connections.FirstOrDefault(c => string.Equals(c.ConnectionName, connName, StringComparison.OrdinalIgnoreCase));
            return cd != null ? GetDbProvider(cd) : null;
        }

        public DatabaseProvider GetDbProvider(ConnectionData cd)
        {
            return cd.DbProvider;
        }

        /// <summary>
        /// The project's connections.
        /// </summary>
        public List<DbObject> GetDataSources()
        {
            // Lists the connections as DbObject, the common type used for data-source pickers.
            return Project.ConnectionContainer.Connections.Cast<DbObject>().ToList();
        }

        /// <summary>
        /// The tables, queries and procedures of the provider's current database, and the
        /// project's data sets.
        /// </summary>
        public List<DbObject> GetDataSourceObjects(DatabaseProvider provider)
        {
            var result = new List<DbObject>();
            // Without a provider, only the project's data sets are returned.
            if (provider != null)
            {
                foreach (DbObjectType type in new[] { DbObjectType.Table, DbObjectType.Query, DbObjectType.StoredProcedure })
                    result.AddRange(provider.CurrentDatabase[type].Cast<DbObject>());
            }
            // Data sets are the items of module "Datasets" in folder "Datasets", added after the
            // database objects.
            result.AddRange(GetItems("Datasets", "Datasets").Cast<DbObject>());
            return result;
        }

        public void PopulateDbObjects(DatabaseProvider provider, DbObjectCategory dboName, DbObject parent, bool refresh)
        {
            // Loads the provider's objects of the category's DbObjectType under the parent,
            // refreshing when asked.
            provider.GetDbObjects(dboName.DbObjectType, parent, refresh);
        }

        private BaseModule Module(string moduleName)
        {
            var module = ApplicationContainer.Instance.GetModuleByName(moduleName);
            if (module == null)
                throw new InvalidOperationException("No module '" + moduleName + "' is loaded.");
            return module;
        }

        private ProjectItem LoadedItem(BaseModule module, string moduleName, string itemName)
        {
            var item = GetProjectItem(moduleName, itemName);
            if (item == null)
                throw new InvalidOperationException("No item '" + itemName + "' in " + moduleName + ".");
            // The module decides the data type the item's content is deserialised into.
            if (!LoadItem(item, module.GetDataType(itemName)))
                throw new InvalidOperationException("Could not load '" + itemName + "'.");
            return item;
        }

        public List<DataSet> ExecuteItem(string moduleName, string itemName, Dictionary<string, string> paramsDic, out string errMsg)
        {
            // Empty on success; on any failure it holds the exception message and the result is
            // null.
            errMsg = string.Empty;
            try
            {
                var module = Module(moduleName);
                return module.ExecuteItem(LoadedItem(module, moduleName, itemName), paramsDic);
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return null;
            }
        }

        public void ExecuteItem(string moduleName, string itemName, Dictionary<string, string> paramsDic, Stream outputStream, bool crossThread, out string errMsg)
        {
            errMsg = string.Empty;
            try
            {
                var module = Module(moduleName);
                module.ExecuteItemToStream(LoadedItem(module, moduleName, itemName), paramsDic, outputStream);
            }
            catch (Exception ex)
            {
                // A failure is reported only through errMsg; the output stream may already hold
                // partial data.
                errMsg = ex.Message;
            }
        }

        public object ExecuteItemAsObj(string moduleName, string itemName, Dictionary<string, string> paramsDic, out string errMsg)
        {
            // The data sets of the list-returning overload, returned as object.
            return ExecuteItem(moduleName, itemName, paramsDic, out errMsg);
        }
    }
}
