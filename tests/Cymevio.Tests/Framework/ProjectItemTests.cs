using System;
using System.IO;
using Cymevio.App.Shell.Logic;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Logic;
using Cymevio.Common.Data;
using Xunit;

namespace Cymevio.Tests.Framework
{
    public class ProjectItemTests
    {
        private static string NewProjectFile(out ProjectService project)
        {
            string file = Path.Combine(Path.GetTempPath(), "cymevio_" + Guid.NewGuid().ToString("N") + ".dmproj");
            project = new ProjectService(new AppInfo(), null);
            project.NewProject(file, string.Empty);
            return file;
        }

        /// <summary>
        /// A script editor saves its new item's text through the shell's file system (numbered in its
        /// module); the reopened project lists it and loads it back from the archive as the file info
        /// an open command (data set, query, script) asks for.
        /// </summary>
        [Fact]
        public void ItemSavedByAControlIsLoadedFromTheReopenedProject()
        {
            string file = NewProjectFile(out var project);
            var item = new ProjectItem { ModuleName = "Queries", Extension = ".query", Data = "SELECT 1" };

            string path = new FileSystemService(project, null).Save<string>(item);

            var reopened = new ProjectService(new AppInfo(), null);
            reopened.OpenProject(file, string.Empty);
            var loaded = reopened.GetProjectItem("Queries", "Queries1.query");
            Assert.Equal(path, loaded.FilePath);
            Assert.True(reopened.LoadItem(loaded, typeof(FileInfoData)));
            Assert.Equal("SELECT 1", loaded.Data.ToString());
            File.Delete(file);
        }

        /// <summary>A file added again with overwrite replaces its entry in the project archive.</summary>
        [Fact]
        public void FileAddedWithOverwriteReplacesTheEntry()
        {
            string file = Path.Combine(Path.GetTempPath(), "cymevio_" + Guid.NewGuid().ToString("N") + ".bizapp");
            var files = new Cymevio.Business.Framework.Project.ZipFileManager("test");
            files.NewProject(file);
            files.AddFile("Scripts", "a.sql", new MemoryStream(new byte[] { (byte)'a' }), null, null, false);
            files.AddFile("Scripts", "a.sql", new MemoryStream(new byte[] { (byte)'b' }), null, null, true);
            Assert.Equal("b", files.ExtractFile("Scripts", "a.sql"));
            File.Delete(file);
        }

        /// <summary>Renaming an entry the project archive does not hold reports the failure.</summary>
        [Fact]
        public void RenamingAMissingEntryFails()
        {
            string file = Path.Combine(Path.GetTempPath(), "cymevio_" + Guid.NewGuid().ToString("N") + ".bizapp");
            var files = new Cymevio.Business.Logic.Project.ProjectFileManager();
            files.NewProject(file);
            Assert.ThrowsAny<Exception>(() => files.RenameFile("Scripts", "a.sql", "b.sql"));
            File.Delete(file);
        }

        /// <summary>The same for the BizApp project's zip file manager.</summary>
        [Fact]
        public void RenamingAMissingZipEntryFails()
        {
            string file = Path.Combine(Path.GetTempPath(), "cymevio_" + Guid.NewGuid().ToString("N") + ".bizapp");
            var files = new Cymevio.Business.Framework.Project.ZipFileManager("test");
            files.NewProject(file);
            Assert.ThrowsAny<Exception>(() => files.RenameFile("Scripts", "a.sql", "b.sql"));
            File.Delete(file);
        }

        /// <summary>
        /// A file saved by folder and path goes into the archive (listed as an item, except a
        /// preview) or, for a path on disk, into that file.
        /// </summary>
        [Theory]
        [InlineData("Query1.sql", true)]
        [InlineData("Query1.sql_Preview.png", false)]
        [InlineData(null, false)]
        public void FileGoesWhereItsPathSays(string name, bool listed)
        {
            string file = NewProjectFile(out var project);
            var fs = new FileSystemService(project, null);
            string path = name ?? Path.Combine(Path.GetTempPath(), "cymevio_" + Guid.NewGuid().ToString("N") + ".sql");

            string saved = fs.Save("Scripts", path, "", Path.GetExtension(path), new MemoryStream(new byte[] { 1, 2, 3 }));

            using (var stream = fs.Open("Scripts", saved))
                Assert.Equal(3, stream.ReadByte() + stream.ReadByte());
            Assert.Equal(listed, project.GetProjectItem("Scripts", Path.GetFileName(path)) != null);
            Assert.Equal(name != null, fs.GetFiles("Scripts", "").Contains(Path.GetFileName(path)));
            File.Delete(file);
            if (name == null)
                File.Delete(path);
        }
    }
}
