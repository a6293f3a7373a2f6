using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Data.Project;
using Cymevio.Common.Framework.Services;
using Cymevio.Common.Gui;
using Cymevio.Database.Provider;
using Cymevio.Framework.Services;

namespace Cymevio.App.Shell.Logic
{
    /// <summary>
    /// The shell's file system for the work controls. A file is an entry of the project archive,
    /// addressed by its folder (the module) and its name or project path ("..\Scripts\Query1.sql");
    /// a rooted path is a file on disk. A saved archive file is listed as an item of its folder,
    /// except an item's preview ("&lt;item&gt;_Preview.png"). A save without a path, or of a new item,
    /// asks for the file with the caller's filter. Saves return the path the file now has, or
    /// an empty string when the user cancelled.
    /// </summary>
    public class FileSystemService : IFileSystem
    {
        private readonly ProjectService project;
        private readonly IMainService mainService;

        public FileSystemService(ProjectService project, IMainService mainService)
        {
            this.project = project;
            this.mainService = mainService;
        }

        private static bool OnDisk(string path)
        {
            return Path.IsPathRooted(path);
        }

        /// <summary>
        /// The last part of a project path, whichever separator it was written with.
        /// </summary>
        private static string NameOf(string path)
        {
            return path.Substring(path.LastIndexOfAny(new[] { '\\', '/' }) + 1);
        }

        private static string ProjectPath(string folder, string name)
        {
            return NProjectDefinition.ProjectFilePathExt + folder + Path.DirectorySeparatorChar + name;
        }

        public Stream Open(string folder, string fileName)
        {
            return OnDisk(fileName) ? File.OpenRead(fileName) : project.GetFile(folder, NameOf(fileName));
        }

        public string Save(string folder, string filePath, string filter, string ext, Stream data)
        {
            return Save(null, false, folder, filePath, filter, ext, data);
        }

        public string Save(ConnectionData cd, string folder, string filePath, string filter, string ext, Stream data)
        {
            return Save(cd, false, folder, filePath, filter, ext, data);
        }

        /// <summary>
        /// A new archive item gets the connection as its data source.
        /// </summary>
        public string Save(ConnectionData cd, bool newItem, string folder, string filePath, string filter, string ext, Stream data)
        {
            string file = newItem || string.IsNullOrEmpty(filePath) ? GuiUtil.SaveFile(null, ext, filter) : filePath;
            if (string.IsNullOrEmpty(file))
                return string.Empty;
            if (!string.IsNullOrEmpty(ext) && !file.EndsWith(ext, StringComparison.OrdinalIgnoreCase))
                file += ext;
            data.Position = 0;
            if (OnDisk(file))
            {
                using (var target = File.Create(file))
                    data.CopyTo(target);
                return file;
            }

            string name = NameOf(file);
            var item = project.GetProjectItem(folder, name);
            if (item == null && name.EndsWith("_Preview.png", StringComparison.OrdinalIgnoreCase))
            {
                project.SaveFile(folder, name, data, null, null);
                return ProjectPath(folder, name);
            }
            if (item == null)
            {
                item = new ProjectItem { ModuleName = folder, Name = name, Extension = ext };
                if (cd != null)
                {
                    item.DataSource = cd.ConnectionName;
                    item.DbProvider = cd.DbProvider;
                }
            }
            if (string.IsNullOrEmpty(item.FilePath))
                item.FilePath = ProjectPath(folder, name);
            item.DataAsStream = data;
            project.AddItem(item);
            return item.FilePath;
        }

        public string Save<T>(bool newItem, string folder, string filePath, string filter, string ext, object data)
        {
            return Save(null, newItem, folder, filePath, filter, ext, Serialize<T>(data));
        }

        public string Save<T>(string folder, string filePath, string filter, string ext, object data)
        {
            return Save<T>(false, folder, filePath, filter, ext, data);
        }

        /// <summary>
        /// Writes the item's Data as T: a linked item into its file, any other into the archive
        /// (with its preview). A new item without a name is numbered in its module ("Diagrams1.erd").
        /// </summary>
        public string Save<T>(ProjectItem item)
        {
            var content = Serialize<T>(item.Data);
            if (item.FileLink)
            {
                using (var target = File.Create(item.FullPath))
                    content.CopyTo(target);
                return item.FilePath;
            }
            if (string.IsNullOrEmpty(item.Name))
                item.Name = project.NewItemName(item.ModuleName, item.Extension);
            if (string.IsNullOrEmpty(item.FilePath))
                item.FilePath = ProjectPath(item.ModuleName, item.Name);
            item.DataAsStream = content;
            project.AddItem(item);
            return item.FilePath;
        }

        /// <summary>
        /// Text as UTF-8, a stream as it is, anything else as XML of type T.
        /// </summary>
        private static Stream Serialize<T>(object data)
        {
            if (data is Stream)
                return (Stream)data;
            var ms = new MemoryStream();
            if (data is string)
            {
                byte[] text = Encoding.UTF8.GetBytes((string)data);
                ms.Write(text, 0, text.Length);
            }
            else if (data != null)
                new XmlSerializer(typeof(T)).Serialize(ms, data);
            ms.Position = 0;
            return ms;
        }

        /// <summary>
        /// Opens an archive item with its module, a file on disk with the program the system has
        /// for it.
        /// </summary>
        public void OpenFile(string folder, string fileName)
        {
            if (OnDisk(fileName))
            {
                Process.Start(fileName);
                return;
            }
            var item = project.GetProjectItem(folder, NameOf(fileName));
            if (item == null)
                throw new FileNotFoundException("No file '" + fileName + "' in " + folder + ".", fileName);
            mainService.ExecuteItem(item, null, null);
        }

        /// <summary>
        /// Names of the files with the extension (all when empty) in the archive folder or the
        /// folder on disk.
        /// </summary>
        public List<string> GetFiles(string folder, string ext)
        {
            var names = OnDisk(folder)
                ? Directory.GetFiles(folder).Select(Path.GetFileName)
                : project.GetFiles(folder).Select(f => f.Name);
            return names.Where(n => string.IsNullOrEmpty(ext) || n.EndsWith(ext, StringComparison.OrdinalIgnoreCase)).ToList();
        }
    }
}
