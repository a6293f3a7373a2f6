/*
 * Manages a project kept as one zip archive through the DotNetZip library. It creates the archive
 * with its standard folders, loads and saves the serialized project definition, and adds,
 * replaces, reads, renames and deletes entries inside folders. Each entry operation reopens the
 * archive at CurrentProjectFile, applies Password when it is not empty, and saves back, so
 * NewProject or OpenProject must set that path first. Two secrets are kept apart: Password
 * protects the zip entries, while secstr, set by the string constructor or OpenProject, goes to
 * the project definition and the connection encryption.
 */
using Cymevio.Business.Framework.Project;
using Ionic.Zip;
using Cymevio.Business.Data.Project;
using Cymevio.Common.Framework;
using Cymevio.Common.Serialization;
using System;
using System.IO;
using System.Net;
using System.Security;
using System.Text;

namespace Cymevio.Business.Logic.Project
{
    public class ProjectFileManager : IProject, IDisposable
    {
        public const char DirectorySeparatorChar = '\\';
        /// <summary>
        /// Path of the archive that every entry method opens; it stays empty until NewProject,
        /// OpenProject or SaveProject sets it.
        /// </summary>
        public string CurrentProjectFile = string.Empty;
        public string TempWorkDir { get; set; }
        /// <summary>
        /// Joins folder and file into an entry name, so "Scripts" and "a.sql" give "Scripts\a.sql".
        /// </summary>
        public static char ZipDirSepChar = '\\';
        /// <summary>
        /// Static initializers run in textual order, so this is computed once from the initial
        /// ZipDirSepChar as two dots and a backslash; reassigning ZipDirSepChar later does not
        /// change it.
        /// </summary>
        public static string ProjectFilePathExt = ".." + ZipDirSepChar;

        /// <summary>
        /// Name of the entry at the archive root that holds the serialized project definition.
        /// </summary>
        public string ProjectFileName = "Project.xml";
        /// <summary>
        /// Zip password applied to each archive the methods open; the empty string means the
        /// archive is used without one.
        /// </summary>
        public string Password = string.Empty;
        /// <summary>
        /// Used only by NewProject to encrypt the connection container.
        /// </summary>
        private readonly RijndaelHelper _encHelper = RijndaelHelper.Create();

        /// <summary>
        /// Password for the project definition data, turned back into a plain string through
        /// NetworkCredential just before each load or save; it stays null after the parameterless
        /// constructor until OpenProject receives one.
        /// </summary>
        private SecureString secstr;

        public ProjectFileManager()
        {
            this.CurrentProject = new NProjectDefinition();
        }

        /// <summary>
        /// Copies the characters one by one and marks the result read-only so nothing can be
        /// appended later; a null password throws instead of producing an empty secret.
        /// </summary>
        private SecureString ConvertToSecureString(string password)
        {
            if (password == null) throw new ArgumentNullException("password");

            var securePassword = new SecureString();
            foreach (char c in password)
                securePassword.AppendChar(c);
            securePassword.MakeReadOnly();
            return securePassword;
        }

        /// <summary>
        /// Starts an empty project like the parameterless constructor and also stores sfr as the
        /// definition password used by NewProject, OpenProject and SaveProject.
        /// </summary>
        public ProjectFileManager(string sfr)
        {
            this.CurrentProject = new NProjectDefinition();
            secstr = ConvertToSecureString(sfr);
        }

        /// <summary>
        /// Read-only alias that returns the same object as CurrentProject.
        /// </summary>
        public NProjectDefinition Project
        {
            get { return CurrentProject; }
        }

        [Obsolete("Use Project")]
        public NProjectDefinition CurrentProject { get; set; }

        #region IDisposable Members

        /// <summary>
        /// Disposes only the current definition; no archive stays open between calls, since each
        /// method opens and closes its own ZipFile.
        /// </summary>
        public void Dispose()
        {
            this.CurrentProject.Dispose();
        }

        #endregion IDisposable Members

        /// <summary>
        /// Returns true when no file exists at the path, so a project about to be created passes
        /// the check; otherwise DotNetZip tests the password against the archive.
        /// </summary>
        public bool CheckPassword(string projectFile, string password)
        {
            if (!File.Exists(projectFile))
                return true;

            bool b = ZipFile.CheckZipPassword(projectFile, password);

            return b;
        }

        ///<summary>
        /// Creates a new project file
        ///</summary>
        ///<param name="projectFile">The project file.</param>
        ///<param name="password">The project password.</param>
        public void NewProject(string projectFile, string password = "")
        {
            // Resets to an empty definition and records the archive password and path that the
            // later entry methods reuse.
            this.CurrentProject = new NProjectDefinition();
            this.Password = password;
            this.CurrentProjectFile = projectFile;

            // A path with no file opens as an empty archive, which reaches disk only through the
            // Save call at the end.
            using (var zf = new ZipFile(projectFile, Encoding.UTF8))
            {
                // The password is set before any entry is added so DotNetZip encrypts the folders
                // and entries added afterwards.
                if (password != string.Empty)
                {
                    zf.Password = password;
                }

                zf.AddDirectoryByName("Bin");
                zf.AddDirectoryByName("Data");
                zf.AddDirectoryByName("Resources");
                zf.AddDirectoryByName("Scripts");
                zf.AddDirectoryByName("Connections");

                // The definition password from secstr encrypts the connection container, and the
                // bytes are stored on the project before it is serialized, so the XML written
                // below carries them.
                var netcred = new NetworkCredential(string.Empty, secstr);
                string pass = netcred.Password;
                MemoryStream cryptStream = _encHelper.SerializeAndEncryptFile(this.CurrentProject.ConnectionContainer, pass);

                CurrentProject.ConnectionsAsBytes = cryptStream.ToArray();

                MemoryStream ms = SerializationUtility.SerializeXml<NProjectDefinition>(CurrentProject);

                zf.AddEntry(this.ProjectFileName, ms);
                // A fixed text entry with the format version sits beside the definition at the
                // archive root.
                zf.AddEntry("MetaInfo.txt", @"Version=1.0");

                zf.Save(projectFile);
            }
        }

        ///<summary>
        /// Open a project file
        ///</summary>
        ///<param name="projectFile">The project file to open</param>
        ///<param name="packPass">The project file password</param>
        ///<param name="s">The password of the project definition data</param>
        public void OpenProject(string projectFile, string packPass = "", string s = "")
        {
            this.CurrentProjectFile = projectFile;
            this.Password = packPass;

            // A null or empty s keeps the password already held from the constructor or an earlier
            // call.
            if (!string.IsNullOrEmpty(s))
            {
                secstr = this.ConvertToSecureString(s);
            }

            using (var zf = new ZipFile(CurrentProjectFile, Encoding.UTF8))
            {
                if (packPass != string.Empty)
                {
                    zf.Password = packPass;
                }

                // An archive without the definition entry opens as a new empty project instead of
                // failing.
                if (!zf.ContainsEntry(this.ProjectFileName))
                {
                    CurrentProject = new NProjectDefinition();
                }
                else
                {
                    //Extract the project definition
                    MemoryStream ms = new MemoryStream();
                    zf[this.ProjectFileName].Extract(ms);
                    // Extract leaves the stream at its end, so it is rewound before the definition
                    // reads it.
                    ms.Position = 0;

                    var netcred = new NetworkCredential(string.Empty, secstr);
                    string pass = netcred.Password;
                    CurrentProject = NProjectDefinition.Load(ms, pass);
                }
            }

            // The name keeps its extension here, so "C:\p\demo.cym" gives "demo.cym", whereas
            // SaveProject sets "demo"; the loaded project starts as not dirty.
            CurrentProject.ProjectName = Path.GetFileName(projectFile);
            CurrentProject.ProjectFilePath = projectFile;
            CurrentProject.IsDirty = false;
        }

        ///<summary>
        /// Saves the current project file
        ///</summary>
        public void SaveProject()
        {
            // Saves in place by writing the archive back to its own path.
            SaveProject(CurrentProjectFile);
        }

        public void CloseProject()
        {
        }

        ///<summary>
        /// Save the project file in another file
        ///</summary>
        ///<param name="projectFile">The new project file</param>
        public void SaveProject(string projectFile)
        {
            // A null or empty target does nothing, so nothing is saved while no project file is
            // set.
            if (string.IsNullOrEmpty(projectFile))
                return;

            var netcred = new NetworkCredential(string.Empty, secstr);

            string pass = netcred.Password;
            // The definition serializes itself with the plain password taken from secstr.
            MemoryStream ms = this.CurrentProject.Save(pass);

            // The archive is read from the current path and written to projectFile, so saving
            // under a new name carries every other entry along with the updated definition.
            using (ZipFile zf = new ZipFile(CurrentProjectFile, Encoding.UTF8))
            {
                if (this.Password != string.Empty)
                {
                    zf.Password = this.Password;
                }

                zf.UpdateEntry(this.ProjectFileName, ms);
                zf.Save(projectFile);
            }

            // The new path becomes current, so later entry methods work on the saved copy.
            CurrentProjectFile = projectFile;
            CurrentProject.ProjectName = Path.GetFileNameWithoutExtension(projectFile);
            CurrentProject.IsDirty = false;
        }

        /// <summary>
        /// Plain file copy that leaves the current project path unchanged; File.Copy throws when
        /// targetFile already exists.
        /// </summary>
        public void SaveAsProject(string sourceFile, string targetFile)
        {
            File.Copy(sourceFile, targetFile);
        }

        /// <summary>
        /// Here folder is the whole entry name, with no file name joined; the entry is added or
        /// replaced and the archive is saved in place.
        /// </summary>
        public void UpdateFile(string folder, string content)
        {
            using (ZipFile zf = new ZipFile(CurrentProjectFile, Encoding.UTF8))
            {
                if (this.Password != string.Empty)
                {
                    zf.Password = this.Password;
                }

                zf.UpdateEntry(folder, content);
                zf.Save();
            }
        }

        /// <summary>
        /// This overload uses the archive password when one is set.
        /// </summary>
        public void UpdateFile(string folder, Stream content)
        {
            // Like the string overload, folder is used as the complete entry name.
            using (ZipFile zf = new ZipFile(CurrentProjectFile, Encoding.UTF8))
            {
                if (this.Password != string.Empty)
                {
                    zf.Password = this.Password;
                }

                zf.UpdateEntry(folder, content);
                zf.Save();
            }
        }

        /// <summary>
        /// Reads the whole source file into memory and stores it as folder\fileName with no
        /// sub-file.
        /// </summary>
        public void UpdateFile(string folder, string fileName, string sourceFilePath)
        {
            MemoryStream mm = new MemoryStream(File.ReadAllBytes(sourceFilePath));
            mm.Position = 0;

            this.UpdateFile(folder, fileName, mm, string.Empty, null);
        }

        public void UpdateFile(string folder, string fileName, Stream content)
        {
            this.UpdateFile(folder, fileName, content, string.Empty, null);
        }

        /// <summary>
        /// Stores fileStream as folder\fileName and, when both are given, subFileStream as a second
        /// entry in the same folder, then saves once; a null fileStream returns false without
        /// opening the archive.
        /// </summary>
        public bool UpdateFile(string folder, string fileName, Stream fileStream, string subFileName
                               , Stream subFileStream)
        {
            if (fileStream == null)
                return false;

            // The stream is rewound before DotNetZip reads it during Save and again afterwards, so
            // the caller gets it back at position 0; it therefore has to be seekable.
            fileStream.Seek(0, SeekOrigin.Begin);

            using (ZipFile zf = new ZipFile(CurrentProjectFile, Encoding.UTF8))
            {
                if (this.Password != string.Empty)
                {
                    zf.Password = this.Password;
                }

                var fname = folder + ZipDirSepChar + fileName;
                zf.UpdateEntry(fname, fileStream);

                if (!string.IsNullOrEmpty(subFileName) && subFileStream != null)
                {
                    subFileStream.Seek(0, SeekOrigin.Begin);
                    zf.UpdateEntry(folder + ZipDirSepChar + subFileName, subFileStream);
                }

                zf.Save();
            }

            fileStream.Seek(0, SeekOrigin.Begin);
 
            return true;
        }

        /// <summary>
        /// Reads the source file into memory and adds it as folder\fileName; overwrite decides
        /// whether an existing entry is replaced or the call throws.
        /// </summary>
        public bool AddFile(string folder, string fileName, string sourceFilePath, bool overwrite)
        {
            MemoryStream mm = new MemoryStream(File.ReadAllBytes(sourceFilePath));
            mm.Position = 0;

            return this.AddFile(folder, fileName, mm, string.Empty, null, overwrite);
        }

        /// <summary>
        /// Adds without overwrite, so an entry that is already present throws.
        /// </summary>
        public bool AddFile(string folder, string fileName, Stream fileStream, string subFileName
                            , Stream subFileContent)
        {
            return AddFile(folder, fileName, fileStream, subFileName, subFileContent, false);
        }

        public bool AddFile(string folder, string fileName, Stream fileStream, string subFileName
                            , Stream subFileContent, bool overwrite)
        {
            using (ZipFile zf = new ZipFile(CurrentProjectFile, Encoding.UTF8))
            {
                if (this.Password != string.Empty)
                {
                    zf.Password = this.Password;
                }

                var filename = folder + ZipDirSepChar + fileName;

                // Without overwrite, an existing entry throws. With overwrite, an existing entry
                // is replaced.
                if (!overwrite && zf.ContainsEntry(filename))
                {
                    throw new Exception("The file '" + fileName + "' already contains");
                }
                else
                {
                    // With a null fileStream nothing is written or saved, yet the method still
                    // returns true; a sub-file is stored only together with a main file.
                    if (fileStream != null)
                    {
                        zf.UpdateEntry(filename, fileStream);

                        if (!string.IsNullOrEmpty(subFileName) && subFileContent != null)
                            zf.UpdateEntry(folder + ZipDirSepChar + subFileName
                                        , subFileContent);

                        zf.Save();
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Only looks up the entry name, so no password is applied; the name always includes the
        /// separator, even for an empty folder.
        /// </summary>
        public bool ContainsFile(string folder, string fileName)
        {
            var filepath = folder + ZipDirSepChar + fileName;
            using (ZipFile zf = new ZipFile(CurrentProjectFile, Encoding.UTF8))
            {
                return zf.ContainsEntry(filepath);
            }
        }

        /// <summary>
        /// Returns the entry text as decoded by StreamReader's default encoding detection, or an
        /// empty string when no such entry exists.
        /// </summary>
        public string ExtractFile(string folder, string fileName)
        {
            string res = string.Empty;

            // filter file path 
            var name = folder.Length == 0 ? fileName : folder + ZipDirSepChar + fileName;

            using (ZipFile zf = new ZipFile(CurrentProjectFile, Encoding.UTF8))
            {
                if (this.Password != string.Empty)
                {
                    zf.Password = this.Password;
                }

                ZipEntry entry = zf[name];

                if (entry != null)
                {
                    using (MemoryStream ms = new MemoryStream())
                    {
                        entry.Extract(ms);

                        ms.Seek(0, SeekOrigin.Begin);

                        using (StreamReader sr = new StreamReader(ms))
                        {
                            res = sr.ReadToEnd();
                        }
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Writes the entry's bytes to filePath and throws when the entry is missing; the target
        /// file is created only after the entry is found.
        /// </summary>
        public void ExtractFile(string folder, string fileName, string filePath)
        {
            // filter file path 
            var name = folder.Length == 0 ? fileName : folder + ZipDirSepChar + fileName;

            using (ZipFile zf = new ZipFile(CurrentProjectFile, Encoding.UTF8))
            {
                if (this.Password != string.Empty)
                {
                    zf.Password = this.Password;
                }

                ZipEntry entry = zf[name];

                if (entry == null)
                {
                    throw new Exception(string.Format("The file '{0}' doesn't exists.", fileName));
                }
                else
                {
                    // Create truncates an existing file, so no old bytes remain after the
                    // extracted data.
                    using (FileStream ms = new FileStream(filePath, FileMode.Create, FileAccess.Write))
                    {
                        entry.Extract(ms);
                    }
                }
            }
        }

        /// <summary>
        /// Returns a new MemoryStream at position 0 that the caller owns; a missing entry throws,
        /// unlike TryToExtractFile.
        /// </summary>
        public Stream ExtractFileAsStream(string folder, string fileName)
        {
            // filter file path 
            var name = folder.Length == 0 ? fileName : folder + ZipDirSepChar + fileName;

            MemoryStream ms = new MemoryStream();
            using (ZipFile zf = new ZipFile(CurrentProjectFile, Encoding.UTF8))
            {
                if (this.Password != string.Empty)
                {
                    zf.Password = this.Password;
                }

                ZipEntry entry = zf[name];

                if (entry == null)
                {
                    throw new Exception(string.Format("The file '{0}' doesn't exists.", fileName));
                }
                else
                {
                    entry.Extract(ms);
                }
            }

            ms.Seek(0, SeekOrigin.Begin);
            return ms;
        }

        /// <summary>
        /// Works like ExtractFileAsStream but returns null for a missing entry, so callers test the
        /// result instead of catching an exception.
        /// </summary>
        public Stream TryToExtractFile(string folder, string fileName)
        {
            // filter file path 
            var name = folder.Length == 0 ? fileName : folder + ZipDirSepChar + fileName;

            MemoryStream ms = new MemoryStream();
            using (ZipFile zf = new ZipFile(CurrentProjectFile, Encoding.UTF8))
            {
                if (this.Password != string.Empty)
                {
                    zf.Password = this.Password;
                }

                ZipEntry entry = zf[name];

                if (entry == null)
                {
                    return null;
                }
                else
                {
                    entry.Extract(ms);
                }
            }

            ms.Seek(0, SeekOrigin.Begin);
            return ms;
        }

        /// <summary>
        /// Renames an entry by changing its FileName and saving; with an empty folder, the old
        /// entry is looked up at the archive root.
        /// </summary>
        public void RenameFile(string folder, string oldName, string newName)
        {
            string onme = oldName;
            string nnme = newName;

            // filter file path 
            if (folder.Length != 0)
            {
                onme = folder + ZipDirSepChar + oldName;
                nnme = folder + ZipDirSepChar + newName;
            }

            using (ZipFile zf = new ZipFile(CurrentProjectFile, Encoding.UTF8))
            {
                if (this.Password != string.Empty)
                {
                    zf.Password = this.Password;
                }

                // If no entry has the old name, ex is null and both attempts throw, so the
                // exception reaches the caller.
                ZipEntry ex = zf[onme];

                try
                {
                    nnme = folder + ZipDirSepChar + newName;
                    ex.FileName = nnme;
                    zf.Save();
                }
                catch (Exception)
                {
                    try
                    {
                        // If the save fails, the method retries with a tick-count prefix, for
                        // example "Scripts\638000000000000000_a.sql". A second failure is
                        // passed on to the caller.
                        nnme = folder + ZipDirSepChar + DateTime.Now.Ticks + "_" + newName;
                        ex.FileName = nnme;
                        zf.Save();
                    }
                    catch
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Removes only folder\fileName; the empty sub-file name skips the second removal.
        /// </summary>
        public void DeleteFile(string folder, string fileName)
        {
            DeleteFile(folder, fileName, "");
        }

        public void DeleteFile(string folder, string fileName, string subFileName)
        {
            var filepath = folder + ZipDirSepChar + fileName;

            using (ZipFile zf = new ZipFile(CurrentProjectFile, Encoding.UTF8))
            {
                if (this.Password != string.Empty)
                {
                    zf.Password = this.Password;
                }

                // Errors from either removal are swallowed, so a sub-file that does not exist is
                // ignored and the archive is saved even when nothing was removed.
                try
                {
                    if (zf.ContainsEntry(filepath))
                    {
                        zf.RemoveEntry(filepath);
                    }
                }
                catch
                {
                }

                try
                {
                    if (subFileName.Length > 0)
                    {
                        zf.RemoveEntry(folder + ZipDirSepChar + subFileName);
                    }
                }
                catch
                {
                }

                zf.Save();
            }
        }

        /// <summary>
        /// Reads from the stream's current position to its end; disposing the StreamReader also
        /// closes the stream, so it cannot be used afterwards.
        /// </summary>
        public string GetStringFromStream(Stream stream)
        {
            using (StreamReader f = new StreamReader(stream))
            {
                return f.ReadToEnd();
            }
        }
    }
}
