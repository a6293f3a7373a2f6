/*
 * Keeps a project as a zip archive, read from a file path or from a stream held in memory. File
 * operations open the archive anew through GetZipFile on each call. GetZipFile prefers
 * CurrentProjectAsStream, rewound to its start, over CurrentProjectFilePath. Most operations apply
 * Password when it is non-empty, and those that change entries then save. The project definition
 * in Project.xml is loaded and saved with a key read from the SecureString field. When
 * StoreToLocalFolder is set, a local copy of Project.xml at ProjectFileStoragePath supplies the
 * connections on open and is rewritten on save. NewProject or an OpenProject overload must run
 * first, so that a path or stream is set.
 */
using System.Net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Ionic.Zip;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Data.Project;
using Cymevio.Common.Serialization;
using Cymevio.Database.Base;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Common.Framework;
using System.Security;


namespace Cymevio.Business.Framework.Project
{
	public class ZipFileManager : NBaseFileManager, IProject, IProjectFileSystem, IDisposable
    {
        /// <summary>
        /// When non-null, GetZipFile reads the archive from this stream instead of from
        /// CurrentProjectFilePath. Only OpenProject(Stream, ...) sets it.
        /// </summary>
        Stream CurrentProjectAsStream;
		public const char DirectorySeparatorChar = '\\';
		public static char ZipDirSepChar = NEnvironment.ZipDirSepChar;
		/// <summary>
		/// Prefix on item FilePath values. GetFiles builds them with it and OpenProject matches
		/// against it, for example "..\Data\Default.xml".
		/// </summary>
		public static string ProjectFilePathExt = "..\\";  

		public const string ProjectFileName = "Project.xml";
		public const string DefaultProjectDataName = "Project.Data.Default.xml";
		/// <summary>
		/// AddProjectDataConnection("Default.xml") formats this to "Project.Data.Default.xml",
		/// which equals DefaultProjectDataName. AddProjectDefaultDataConnection looks for that
		/// name.
		/// </summary>
		public const string DefaultProjectDataNameFormat = "Project.Data.{0}";
		/// <summary>
		/// False by default, so AddProjectDefaultDataConnection returns at once unless a caller
		/// sets this.
		/// </summary>
		public bool AddDefaultDataConnection = false;

		/// <summary>
		/// True by default. While it is true, UpdateModule returns early and SaveProject also
		/// writes the local Project.xml copy.
		/// </summary>
		public bool StoreToLocalFolder = true;
		public string CurrentProjectFilePath = string.Empty;
		public string CurrentProjectName = "";
		public string CurrentProjectVersion = "";
		public string ProjectFileStoragePath = string.Empty;
        /// <summary>
        /// Holds the key used to load, save and encrypt the project definition. The string
        /// constructor sets it, and so does OpenProject(ZipFile, ...) when s is non-empty.
        /// </summary>
        SecureString secstr;
        
		public string Password = string.Empty;
        /// <summary>
        /// Used only by NewProject, to encrypt the connection container.
        /// </summary>
        private readonly RijndaelHelper _encHelper = RijndaelHelper.Create();
        /// <summary>
        /// Leaves the key unset; a later OpenProject call with a non-empty s can supply it.
        /// </summary>
        public ZipFileManager()
		{
			Project = new NProjectDefinition();
		}

        /// <summary>
        /// Copies each character into a SecureString and makes it read-only. A null password
        /// throws, so the string constructor also throws on null.
        /// </summary>
        private SecureString ConvertToSecureString(string password)
        {
            if (password == null)
                throw new ArgumentNullException("password");

            var securePassword = new SecureString();

            foreach (char c in password)
                securePassword.AppendChar(c);

            securePassword.MakeReadOnly();
            return securePassword;
        }

        public ZipFileManager(string sfr)
        {
            Project = new NProjectDefinition();
            secstr = ConvertToSecureString(sfr);
        }

        private NProjectDefinition _Project = null;
        public NProjectDefinition Project 
		{
			get { return this._Project; }
			set { this._Project = value; }
		}

        /// <summary>
        /// Same backing field as Project; kept only as an alias.
        /// </summary>
        [Obsolete("Use Project")]
        public NProjectDefinition CurrentProject
        {
            get { return this._Project; }
            set { this._Project = value; }
        }

        #region IDisposable Members
        public void Dispose() 
		{
			this.Project.Dispose();
		}
		#endregion

		public bool CheckPassword(string projectFile, string password)
		{
			// A path with no file yet passes the check, so a project that is about to be created
			// is not rejected.
			if (!File.Exists(projectFile)) return true;

			return ZipFile.CheckZipPassword(projectFile, password);
		}

		/// <summary>
		/// Builds a fresh archive with folders Bin, Data, Resources, Scripts and Connections. It
		/// adds an empty "Default" data set at Data + ZipDirSepChar + "Default.xml", then
		/// Project.xml with the encrypted connections, then MetaInfo.txt. Finally it saves the
		/// archive to projectFile.
		/// </summary>
		public void NewProject(string projectFile, string password = "")
		{
			Project = new NProjectDefinition();
			Password = password;
			CurrentProjectFilePath = projectFile;
			using (ZipFile project = new ZipFile(projectFile, Encoding.UTF8))
			{
				// The password is set before any entry is added, because DotNetZip applies it to
				// entries added after it is set.
				if (!(password == string.Empty)) project.Password = password;

				#region Create ZIP
				project.AddDirectoryByName("Bin");
				project.AddDirectoryByName("Data");
				project.AddDirectoryByName("Resources");
				project.AddDirectoryByName("Scripts");
				project.AddDirectoryByName("Connections");

				//Add Default XML Database
				ProjectItem p = new ProjectItem();
				p.ModuleName = "Data";
				p.Name = "Default.xml";
				p.DirectoryPath = "Data";
				Project.Items.Add(p);
				// Runs after the default item is added. It adds the XML connection only when
				// AddDefaultDataConnection is true.
				AddProjectDefaultDataConnection(Project);

				DataSetProvider dp = new DataSetProvider();
				string TargetName = "Default";
				dp.NewDataSet("", TargetName);
				Stream str = dp.SaveToStream();
				dp.Dispose();

				project.AddEntry($"{p.DirectoryPath}{ZipDirSepChar}{p.Name}", str);

                // The plain key is read back from the SecureString just for this encryption and
                // for nothing else.
                var key = new NetworkCredential(string.Empty, secstr).Password;
                var connectionMemoryStream = _encHelper.SerializeAndEncryptFile(Project.ConnectionContainer, key);
                // The encrypted bytes are stored on Project before it is serialized, so they are
                // in place when Project.xml is written.
                Project.ConnectionsAsBytes = connectionMemoryStream.ToArray();
				
                MemoryStream projectData = SerializationUtility.SerializeXml(Project);
				project.AddEntry(ProjectFileName, projectData);
                
                project.AddEntry("MetaInfo.txt", "Version=2.0");
				

				project.Save(projectFile);
				#endregion
			}
			TempWorkDir = Path.GetTempPath();
		}

        /// <summary>
        /// Opens a project held in a stream and points the local copy of Project.xml at a
        /// per-application folder made from the project name and version, for example "...\Cymevio
        /// Software\Apps\Sales 1.0\Project.xml".
        /// </summary>
        public void OpenProject(Stream projectStream, string projectName, string projectVersion, string packPass = "", string s = "")
        {
            // Kept so that every later GetZipFile call reads the archive from this stream.
            CurrentProjectAsStream = projectStream;
            CurrentProjectName = projectName;
            CurrentProjectVersion = projectVersion;

            // Per-application folder under LocalApplicationData; the name and version are joined
            // by one space.
            string tmpDir =
                System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData)
                + "\\Cymevio Software\\Apps\\" + CurrentProjectName + " " + projectVersion;
            if (!Directory.Exists(tmpDir)) Directory.CreateDirectory(tmpDir);

            if (tmpDir != string.Empty && ProjectFileName != string.Empty)
                ProjectFileStoragePath = Path.Combine(tmpDir, ProjectFileName);

            // CurrentProjectFilePath now names the local Project.xml copy, not an archive.
            // GetZipFile still reads from the stream, because CurrentProjectAsStream is set.
            CurrentProjectFilePath = ProjectFileStoragePath;

            // A null stream skips loading. Project keeps its earlier definition and only gets the
            // new name.
            if (projectStream != null)
            {
                using (ZipFile project = ZipFile.Read(projectStream))
                {
                    this.OpenProject(project, packPass, s);
                }
            }

            // The name is set after loading, because the load replaces Project.
            Project.ProjectName = projectName;
        }
		
		public void AddProjectDefaultDataConnection(NProjectDefinition project)
		{
			// Does nothing unless the flag is set. The loop that follows stops a second default
			// connection from being added when a project is opened again.
			if(!AddDefaultDataConnection) return;
			
			//Test for Default Connection - Required by testing framework
			ConnectionData xml_cd;
				foreach (var c in project.ConnectionContainer.Connections)
					{
						if (c.ConnectionName == DefaultProjectDataName) return;
					}
				xml_cd = AddProjectDataConnection("Default.xml");
				project.ConnectionContainer.Connections.Add(xml_cd);
		}
		
		/// <summary>
		/// Builds an XML-provider connection. For "Default.xml" it gives the name
		/// "Project.Data.Default.xml" and the string
		/// "Source=Data/Default.xml;Database=Default.xml;Folder=Data".
		/// </summary>
		public ConnectionData AddProjectDataConnection(string dbName)
		{
			return new ConnectionData
						   {
							   ProviderType = ProviderType.XmlDataProvider,
							   ConnectionName = String.Format(DefaultProjectDataNameFormat, dbName),
							   ConnectionString = string.Format("Source=Data/{0};Database={0};Folder=Data", dbName)
						   };
		}
		

		public void OpenProject(string projectFile, string packPass = "", string s = "")
		{
			// Set before GetZipFile runs, because GetZipFile opens this path, but only while no
			// project stream is held.
			CurrentProjectFilePath = projectFile;
			using (ZipFile project = GetZipFile)
			{
				OpenProject(project, packPass, s);
			}

			// Uses the file name with its extension here, whereas SaveProject sets the name
			// without the extension.
			Project.ProjectName = Path.GetFileName(projectFile);
			Project.ProjectFilePath = projectFile;

		}

        /// <summary>
        /// Core loader shared by both other overloads. It stores packPass in Password for later
        /// file operations and replaces the key when s is non-empty.
        /// </summary>
        public NProjectDefinition OpenProject(ZipFile zip, string packPass = "", string s = "")
		{
			Password = packPass;

            if (!string.IsNullOrEmpty(s))
            {
                secstr = ConvertToSecureString(s);
            }

			if (!(packPass == string.Empty)) zip.Password = packPass;

            if(!zip.ContainsEntry(ProjectFileName))
            {
                // An archive without Project.xml yields an empty definition.
                Project = new NProjectDefinition();
            }
            else
            {
                var key = new NetworkCredential(string.Empty, secstr).Password;

                NProjectDefinition fromFS = null;
                // The local copy is read with the same key. Any failure is swallowed, so an
                // unreadable copy just leaves fromFS null and the archive's connections stay.
                if (StoreToLocalFolder && File.Exists(ProjectFileStoragePath))
			    {
				    try
				    {
                        fromFS = NProjectDefinition.Load(new MemoryStream(File.ReadAllBytes(ProjectFileStoragePath)), key);
				    }
				    catch (System.Exception) {}
			    }
			
			    MemoryStream projectData = new MemoryStream();
			    zip[ProjectFileName].Extract(projectData);
			    projectData.Position = 0;
			    // An empty Project.xml entry leaves the earlier Project in place.
			    if (projectData.Length > 0)
			    {
                    Project = NProjectDefinition.Load(projectData, key);
			    }

			    if (fromFS != null)
			    {
				    // Connections from the local copy replace those in the archive, so settings
				    // stored locally win over the packaged ones.
				    Project.ConnectionContainer = fromFS.ConnectionContainer;
			    }

			    foreach (ProjectItem pi in this.Project.Items)
			    {
				    if (pi.FilePath.StartsWith(ProjectFilePathExt + @"Data\"))
				    {
					    string connerionName = String.Format(DefaultProjectDataNameFormat, pi.Name);
					    foreach (var c in this.Project.ConnectionContainer.Connections)
					    {
						    if (c.ConnectionName == connerionName) break;
					    }
				    }
			    }
            }
			Project.IsDirty = false;
			TempWorkDir = Path.GetTempPath();

			// Added after loading, because the load replaces Project and would drop a connection
			// added earlier.
			AddProjectDefaultDataConnection(Project);
			
			UpdateModule();
            return Project;
		}

		/// <summary>
		/// Moves archive entries directly in "Queries" to "DataSets" with a ".dset" extension, then
		/// renames matching items. It returns early while StoreToLocalFolder is true (the default)
		/// or no path is set. For example, "Queries/Sales.query" becomes "DataSets" + ZipDirSepChar
		/// + "Sales.dset".
		/// </summary>
		private void UpdateModule()
		{
            if (CurrentProjectFilePath == string.Empty || StoreToLocalFolder) return;
			using (ZipFile project = GetZipFile)
			{
				if (!(Password == string.Empty)) project.Password = Password;

				// Names are collected first and changed in a second loop, because the Entries
				// collection must not change while it is being enumerated.
				List<string> remove = new List<string>();

				foreach (var item in project.Entries)
				{
					if (!item.IsDirectory)
					{
						if (Path.GetDirectoryName(item.FileName) == "Queries") remove.Add(item.FileName);
						
					}
				}

				foreach (var item in remove)
				{
					MemoryStream mem = new MemoryStream();
					foreach (var e in project.Entries)
					{
						if (e.FileName == item)
						{
							e.Extract(mem);
							break;
						}
					}
					mem.Position = 0;
					{
						string newFileName = "DataSets" + ZipDirSepChar + Path.GetFileNameWithoutExtension(item) + ".dset";
						// The new entry is added before the old one is removed, and the copied
						// bytes sit in mem until the save.
						project.AddEntry(newFileName, mem);
						project.RemoveEntry(item);
					}
				}

				project.Save();
			}

			foreach (ProjectItem pi in Project.Items)
			{
				// Matches "Queries" anywhere in FilePath, and Replace changes every occurrence.
				// For example, "..\Queries\Sales.query" becomes "..\DataSets\Sales.dset".
				if (pi.FilePath.Contains("Queries"))
				{
					string newFilePath = pi.FilePath;
					newFilePath = newFilePath.Replace("Queries", "DataSets");
					newFilePath = newFilePath.Replace(".query", ".dset");
				    pi.ModuleName = "DataSets";
					pi.Name = pi.Name.Replace(".query", ".dset");
					pi.FilePath = newFilePath;
				}
				// Runs for every item, not only the moved ones, so data sources that point at
				// ".query" files follow the rename.
				pi.DataSource = pi.DataSource.Replace(".query", ".dset");
				
			}
		}

		public void SaveProject()
		{
			// Writes to the path set by NewProject or OpenProject.
			SaveProject(CurrentProjectFilePath);
		}

		public void CloseProject()
		{
		}

		public void SaveProject(string projectFile)
		{
			// Returns without doing anything only when there is no path and no local storage. With
			// an empty path but local storage on, only the local copy is written.
			if(string.IsNullOrEmpty(projectFile) && !StoreToLocalFolder) return;

            var key = new NetworkCredential(string.Empty, secstr).Password;

            MemoryStream projectData = this.Project.Save(key);
			if (projectFile != string.Empty)
			{
				using (ZipFile project = GetZipFile)
				{
					if (!(Password == string.Empty)) project.Password = Password;

					// The archive is read from the current path or stream but saved to
					// projectFile, so a different path writes a copy there.
					project.UpdateEntry(ProjectFileName, projectData);
					project.Save(projectFile);
				}
			}

			CurrentProjectFilePath = projectFile;
			// Sets the project name to the file name without its extension, for example
			// "C:\p\Sales.zip" gives "Sales".
			Project.ProjectName = Path.GetFileNameWithoutExtension(CurrentProjectFilePath);
			Project.IsDirty = false;
			if (StoreToLocalFolder && ProjectFileStoragePath != string.Empty)
			{
				projectData.Position = 0;
				File.WriteAllBytes(ProjectFileStoragePath, projectData.ToArray());
			}
		}

		public void SaveAsProject(string sourceFile, string targetFile)
		{
			// Plain file copy. File.Copy throws if targetFile already exists, because overwrite is
			// not requested.
			File.Copy(sourceFile, targetFile);
		}

		/// <summary>
		/// The folder argument is used as the whole entry name. UpdateEntry adds the entry or
		/// replaces it.
		/// </summary>
		public void UpdateFile(string folder, string content)
		{
			using (ZipFile project = GetZipFile)
			{
				if (!(Password == string.Empty)) project.Password = Password;

				project.UpdateEntry(folder, content);
				project.Save();
			}
		}
		/// <summary>
		/// Applies Password, like the string overload, before writing the entry.
		/// </summary>
		public void UpdateFile(string folder, Stream content)
		{
			using (ZipFile project = GetZipFile)
			{
				if (!(Password == string.Empty)) project.Password = Password;

				project.UpdateEntry(folder, content);
				project.Save();
			}
		}


		public void UpdateFile(string folder, string fileName, string sourceFilePath)
		{
			// Reads the whole source file into memory before writing it to the archive.
			MemoryStream stream = new MemoryStream(File.ReadAllBytes(sourceFilePath));
			stream.Position = 0;
			UpdateFile(folder, fileName, stream, string.Empty, null);
		}

		/// <summary>
		/// Updates the file.
		/// </summary>
		/// <param name="folder">The folder.</param>
		/// <param name="fileName">Name of the file.</param>
		/// <param name="content">The content.</param>
		public void UpdateFile(string folder, string fileName, Stream content)
		{
			UpdateFile(folder, fileName, content, string.Empty, null);
		}

		/// <summary>
		/// Updates the file.
		/// </summary>
		/// <param name="folder">The folder.</param>
		/// <param name="fileName">Name of the file.</param>
		/// <param name="fileStream">The content.</param>
		/// <param name="subFileName">Name of the sub file.</param>
		/// <param name="subFileStream">The sub file stream.</param>
        public bool UpdateFile(string folder, string fileName, Stream fileStream, string subFileName, Stream subFileStream)
		{
            if (fileStream == null)
            {
                return false;
            }

			fileStream.Seek(0, SeekOrigin.Begin);
			using (ZipFile project = GetZipFile)
			{
				if (!(Password == string.Empty)) project.Password = Password;

				string filePath = folder + ZipDirSepChar + fileName;

				project.UpdateEntry(filePath, fileStream);

				if (!string.IsNullOrEmpty(subFileName) && subFileStream != null)
				{
					subFileStream.Seek(0, SeekOrigin.Begin);
					project.UpdateEntry(folder + ZipDirSepChar + subFileName, subFileStream);
				}
				project.Save();
			}

			fileStream.Seek(0, SeekOrigin.Begin);
            return true;
		}

		public bool AddFile(string folder, string fileName, string sourceFilePath, bool overwrite)
		{
			MemoryStream stream = new MemoryStream(File.ReadAllBytes(sourceFilePath));
			stream.Position = 0;
			return AddFile(folder, fileName, stream, string.Empty, null, overwrite);
		}

		/// <summary>
		/// Adds the file.
		/// </summary>
		/// <param name="folder">The folder.</param>
		/// <param name="fileName">Name of the file.</param>
		/// <param name="fileStream">Stream of the file.</param>
		public bool AddFile(string folder, string fileName, Stream fileStream, string subFileName, Stream subFileContent)
		{
			// Never overwrites: an existing entry makes the call throw.
			return AddFile(folder, fileName, fileStream, subFileName, subFileContent, false);
		}


		/// <summary>
		/// Adds the file.
		/// </summary>
		/// <param name="folder">The folder.</param>
		/// <param name="fileName">Name of the file.</param>
		/// <param name="fileStream">Stream of the file.</param>
		public bool AddFile(string folder, string fileName, Stream fileStream, string subFileName, Stream subFileContent, bool overwrite)
		{
			using (ZipFile project = this.GetZipFile)
			{
				if (!(Password == string.Empty)) project.Password = Password;

				string filePath = folder + ZipDirSepChar + fileName;

				if (!overwrite && project.ContainsEntry(filePath))
					throw new Exception("The file '" + fileName + "' already contains");

				if (fileStream != null)
				{
					project.UpdateEntry(filePath, fileStream);
					if (!string.IsNullOrEmpty(subFileName) && subFileContent != null)
					{
						project.UpdateEntry(folder + ZipDirSepChar + subFileName, subFileContent);
					}
					project.Save();
				}

			}
			
            return true;
            
		}

		public bool ContainsFile(string folder, string fileName)
		{
			// Joins with the separator even when folder is empty, unlike the Extract methods, and
			// it applies no password.
			string filePath = folder + ZipDirSepChar + fileName;
			using (ZipFile project = GetZipFile)
			{
				return project.ContainsEntry(filePath);
			}
		}

		/// <summary>
		/// Returns an empty string when the entry is missing, whereas ExtractFileAsStream throws.
		/// An empty folder means fileName is used as the whole entry name.
		/// </summary>
		public string ExtractFile(string folder, string fileName)
		{
			string result = string.Empty;
			string filePath = fileName;

			if (folder.Length > 0)
                filePath = folder + ZipDirSepChar + fileName;

			using (ZipFile project = GetZipFile)
			{
				if (!(Password == string.Empty)) project.Password = Password;

				ZipEntry item = project[filePath];
				if (item != null)
				{
					using (MemoryStream memoryStream = new MemoryStream())
					{
						item.Extract(memoryStream);
						memoryStream.Seek(0, SeekOrigin.Begin);

						// StreamReader decodes as UTF-8 unless a byte order mark says otherwise.
						using (StreamReader r = new StreamReader(memoryStream))
						{
							result = r.ReadToEnd();
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Throws before the target is created when the entry is missing. FileMode.Create
		/// overwrites any existing target file.
		/// </summary>
		public void ExtractFile(string folder, string fileName, string targetFilePath)
		{
			string filePath = fileName;

			if (folder.Length > 0)
                filePath = folder + ZipDirSepChar + fileName;

			using (ZipFile project = GetZipFile)
			{
				if (!(Password == string.Empty)) project.Password = Password;

				ZipEntry item = project[filePath];
				if (item == null)
				{
					throw new Exception(string.Format("The file '{0}' doesn't exists.", fileName));
				}

				using (FileStream fs = new FileStream(targetFilePath, FileMode.Create, FileAccess.Write))
				{
					item.Extract(fs);
				}
			}
		}

		public string ExtractFileAsString(string folder, string fileName)
		{
			using (Stream memoryStream = ExtractFileAsStream(folder, fileName))
			{
				// A missing entry has already thrown inside ExtractFileAsStream, so this check
				// only covers empty entries.
				if (memoryStream.Length == 0) return string.Empty;

				using (StreamReader r = new StreamReader(memoryStream))
				{
					return r.ReadToEnd();
				}
			}
		}

		/// <summary>
		/// Returns a MemoryStream rewound to 0 that the caller must dispose. It throws when the
		/// entry is missing.
		/// </summary>
		public Stream ExtractFileAsStream(string folder, string fileName)
		{
			string filePath = fileName;

			if (folder.Length > 0)
                filePath = folder + ZipDirSepChar + fileName;

			MemoryStream memoryStream = new MemoryStream();

			using (ZipFile project = GetZipFile)
			{
				if (!(Password == string.Empty)) project.Password = Password;

				ZipEntry item = project[filePath];

				if (item == null)
				{
					throw new Exception(string.Format("The file '{0}' doesn't exists.", fileName));
				}


				item.Extract(memoryStream);
			}
			memoryStream.Seek(0, SeekOrigin.Begin);
			return memoryStream;
		}

		/// <summary>
		/// Returns null instead of throwing when the entry is missing. It applies no password, and
		/// the early return still disposes the archive.
		/// </summary>
		public Stream TryToExtractFile(string folder, string fileName)
		{
			string filePath = fileName;

			if (folder.Length > 0)
                filePath = folder + ZipDirSepChar + fileName;

			MemoryStream memoryStream = new MemoryStream();

			using (ZipFile project = GetZipFile)
			{
				ZipEntry item = project[filePath];

				if (item == null)
				{
					return null;
				}

				item.Extract(memoryStream);
			}
			memoryStream.Seek(0, SeekOrigin.Begin);
			return memoryStream;
		}

		/// <summary>
		/// Renames the entry in place. If the save fails, it retries once with a tick-count prefix,
		/// for example "638000000000000000_a.xml", and throws a second failure.
		/// </summary>
		public void RenameFile(string folder, string oldName, string newName)
		{
			string filePath = oldName;
			string newFilePath = newName;

			if (folder.Length > 0)
			{
                filePath = folder + ZipDirSepChar + oldName;
                newFilePath = folder + ZipDirSepChar + newName;
            }

			using (ZipFile project = GetZipFile)
			{
				if (!(Password == string.Empty)) project.Password = Password;

				ZipEntry item = project[filePath];
				string newFileName = String.Empty;
                try
                {
                    // The folder and separator are always prefixed, even when folder is empty.
                    newFileName = folder + ZipDirSepChar + newName;
                    item.FileName = newFileName;
                    project.Save();
                }
                catch (System.Exception)
                {
                    //Don't overwrite existing file!
                    try
                    {
                        newFileName = folder + ZipDirSepChar + System.DateTime.Now.Ticks.ToString() + "_" + newName;
                        item.FileName = newFileName;
                        project.Save();
                    }
                    catch { throw; }
                }
				
			}
		}

		public void DeleteFile(string folder, string fileName)
		{
			// For example, "Report.xml" also removes "Report.xml_Preview.png" from the same
			// folder.
			string subFileName = fileName + "_Preview.png";
			DeleteFile(folder, fileName, subFileName);
		}

		/// <summary>
		/// Each removal sits in its own try, so a failure on one still lets the other run. Errors
		/// are swallowed and the save always runs.
		/// </summary>
		public void DeleteFile(string folder, string fileName, string subFileName)
		{
			string filePath = folder + ZipDirSepChar + fileName;

			using (ZipFile project = GetZipFile)
			{
				if (!(Password == string.Empty)) project.Password = Password;
				try
				{
					if (project.ContainsEntry(filePath))
					{
						project.RemoveEntry(filePath);
					}
				}
				catch { }

				try
				{
					string previewFilePath = folder + ZipDirSepChar + subFileName;
					if (subFileName != null && subFileName.Length > 0)
						if (project.ContainsEntry(previewFilePath))
						{
							project.RemoveEntry(previewFilePath);
						}
				}
				catch { }
				project.Save();
			}
		}


		public string GetStringFromStream(Stream stream)
		{
            // Reads from the stream's current position, and disposing the reader also closes the
            // stream.
            using (StreamReader r = new StreamReader(stream))
            {
                return r.ReadToEnd();
            }
        }

		/// <summary>
		/// Gets the project zip file.
		/// </summary>
		/// <value>
		/// The project zip file.
		/// </value>
		private ZipFile GetZipFile
		{
			get
			{
                // The stream is rewound because an earlier read leaves it at the end. Each get
                // returns a new ZipFile that the caller must dispose.
                if (this.CurrentProjectAsStream != null)
                {
                    this.CurrentProjectAsStream.Position = 0;
                    return ZipFile.Read(this.CurrentProjectAsStream);
                }

                return new ZipFile(CurrentProjectFilePath, Encoding.UTF8);
			}
		}

		/// <summary>
		/// Adds a directory.
		/// </summary>
		/// <param name="directoryPath">The directory path.</param>
		public void AddDirectory(string directoryPath)
		{
			using (ZipFile project = GetZipFile)
			{
				project.AddDirectoryByName(directoryPath);
				project.Save();
			}
		}

		/// <summary>
		/// Remove a directory.
		/// </summary>
		/// <param name="directoryName">Name of the directory.</param>
		public void RemoveDirectory(string directoryName)
		{
			using (ZipFile project = GetZipFile)
			{
				project.Save();
			}

		}

		/// <summary>
		/// Adds a directory.
		/// </summary>
		/// <param name="directoryPath">The directory path.</param>
		/// <param name="directoryName">The directory name.</param>
		/// <param name="topDirectoryPath">The top directory path.</param>
		public void AddDirectory(string directoryPath, string directoryName, string topDirectoryPath)
		{
			// Always joins with a backslash rather than ZipDirSepChar, for example "Resources" and
			// "Icons" give "Resources\Icons". The contents of the disk folder directoryPath are
			// added under that name.
			string directoryInArchive = topDirectoryPath + "\\" + directoryName;

			using (ZipFile project = GetZipFile)
			{
				project.AddDirectory(directoryPath, directoryInArchive);
				project.Save();
			}
		}

		/// <summary>
		/// Adds the files.
		/// </summary>
		/// <param name="files">The files.</param>
		/// <param name="preserveDirHierarchy">if set to <c>true</c> [preserve dir hierarchy].</param>
		/// <param name="directoryPathInArchive">The directory path in archive.</param>
		public void AddFiles(string[] files, bool preserveDirHierarchy, string directoryPathInArchive)
		{
			// Adds files from disk; the archive's password is not applied here.
			using (ZipFile project = GetZipFile)
			{
				project.AddFiles(files, preserveDirHierarchy, directoryPathInArchive);
				project.Save();
			}

		}

		/// <summary>
		/// Gets a list of files.
		/// </summary>
		/// <param name="directoryPathInArchive">The directory path in archive.</param>
		public DbObjectCollection<DbObject> GetFiles(string directoryPathInArchive)
		{

			DbObjectCollection<DbObject> result = new DbObjectCollection<DbObject>();

			using (ZipFile project = GetZipFile)
			{

				project.FlattenFoldersOnExtract = true;

				foreach (var e in project.Entries)
				{

					// Folder entries end in '/'. Trimming it lets "Data/" be listed as "Data"
					// under its parent.
					string entryName = e.FileName.TrimEnd('/');

					if (Path.GetDirectoryName(entryName).Equals(directoryPathInArchive))
					{
						ProjectItem p = new ProjectItem();
						result.Add(p);

						p.Name = Path.GetFileName(entryName);
						p.FilePath = ProjectFilePathExt + entryName.Replace('/', '\\');

					    if (e.IsDirectory)
					    {
					        p.ImageKey = "FolderClosed";
					        p.DbObjectType = DbObjectType.Folder;
					    }
					}


				}
			}

			return result;
		}

	}



}
