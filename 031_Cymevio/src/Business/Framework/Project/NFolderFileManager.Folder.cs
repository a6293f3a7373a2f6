/*
 * Keeps a project as a folder on disk and writes the definition file directly inside it, using the
 * same file name as the zip form. NewProject and OpenProject set the folder and password that
 * SaveProject reuses, so one of them must run first. NewProject also creates the folder and writes
 * an empty definition at once.
 */
using System.IO;
using Cymevio.Business.Data.Project;

namespace Cymevio.Business.Framework.Project
{
    /// <summary>
    /// A project kept in a folder: the same Project.xml the zip form holds, written beside the project's files.
    /// </summary>
    public partial class NFolderFileManager
    {
        private string folder;
        private string password = string.Empty;

        public NProjectDefinition Project { get; private set; }

        public void NewProject(string projectFile, string packPass = "")
        {
            folder = projectFile;
            password = packPass;
            Directory.CreateDirectory(folder);
            Project = new NProjectDefinition();
            SaveProject();
        }

        public void OpenProject(string projectFile, string packPass = "", string s = "")
        {
            folder = projectFile;
            password = packPass;
            // Opening needs the definition file to be in the folder already, because File.OpenRead
            // throws when it is missing.
            using (var stream = System.IO.File.OpenRead(Path.Combine(folder, ZipFileManager.ProjectFileName)))
                Project = NProjectDefinition.Load(stream, password);
        }

        public void SaveProject()
        {
            // The definition is serialised with the password into memory and then written in one
            // call, replacing any existing file.
            using (var ms = Project.Save(password))
                System.IO.File.WriteAllBytes(Path.Combine(folder, ZipFileManager.ProjectFileName), ms.ToArray());
        }
    }
}
