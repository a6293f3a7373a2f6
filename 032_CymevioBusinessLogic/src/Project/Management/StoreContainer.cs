/*
 * Tracks two lists of NAppInfo entries: apps listed in a store XML document and project files
 * found under a local folder. The constructor fixes the shared static folder and extension, loads
 * or creates StoreSettings through the storage service, and then scans the folder. LoadStore or
 * LoadWebStore later fills the store list and matches each entry to local files for its installed
 * version and icon. The static fields are shared by every instance, and IsInsideAppsFolder keeps
 * those reads within LocalAppsFolder.
 */
using Cymevio.Common.Framework.Services;
using Cymevio.Business.Logic.Data;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Media.Imaging;
using System.Xml.Linq;
using Cymevio.Common.Framework.Data;


namespace Cymevio.Business.Logic.Project.Management
{
    public class StoreContainer
    {
        public ObservableCollection<NAppInfo> StoreApps { get; set; } = new ObservableCollection<NAppInfo>();

        public ObservableCollection<NAppInfo> LocalProjects { get; set; } = new ObservableCollection<NAppInfo>();

        public string StoreUrl { get; set; } = "";

        /// <summary>
        /// Static, so each new container overwrites the folder used by every instance; the
        /// constructor sets it before any scan or path check reads it.
        /// </summary>
        public static string LocalAppsFolder = "";
        public static string App_Extension = "";
        public static string Old_App_Extension = "";

        private Cymevio.Common.Framework.Services.IStorageService iss;

        /// <summary>
        /// Order matters: App_Extension and LocalAppsFolder must be set before LoadProjects runs at
        /// the end, because it scans that folder for that extension.
        /// </summary>
        public StoreContainer(Cymevio.Common.Framework.Services.IStorageService iss, string ext, string defaultStoreUrl)
        {
            App_Extension = ext;
            this.iss = iss;

            this.StoreUrl = defaultStoreUrl;

            string myDocumentsFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            LocalAppsFolder = Path.Combine(myDocumentsFolder, "Projects");
            try
            {
                if (!Directory.Exists(LocalAppsFolder))
                    Directory.CreateDirectory(LocalAppsFolder);
            }
            catch (System.Exception)
            {
                // If the Projects folder cannot be created, the documents folder itself is scanned
                // instead.
                LocalAppsFolder = myDocumentsFolder;
            }

            // Settings are looked up under the fixed StoreSettings id. On a first run nothing is
            // found, so fresh defaults are created and stored for later runs to find.
            StoreSettings ss = iss.GetData<StoreSettings>(new Guid(StoreSettings.IdStr));
            if (ss == null)
            {
                this.Settings = new StoreSettings();
                iss.StoreData<StoreSettings>(this.Settings);
            }
            else
                this.Settings = ss;

            LoadProjects();
        }
        public StoreSettings Settings { get; set; }
        public void LoadStore()
        {
            LoadWebStore(StoreUrl);
        }

        /// <summary>
        /// StoreUrl is updated and StoreApps cleared before the document loads. If XDocument.Load
        /// throws, the exception reaches the caller and the list stays empty.
        /// </summary>
        public void LoadWebStore(string storeUrl)
        {
            StoreUrl = storeUrl;

            StoreApps.Clear();
            XDocument doc = XDocument.Load(storeUrl);
            XElement root = doc.Root;
            // Each AppInfo element anywhere in the document becomes one entry, and a missing child
            // element casts to a null string.
            IEnumerable<NAppInfo> appInfos = from aiElement in doc.Descendants(XName.Get("AppInfo"))
                                             select new NAppInfo
                                             {
                                                 Store = this,
                                                 Name = (string)aiElement.Element(XName.Get("Name")),
                                                 Description = (string)aiElement.Element(XName.Get("Description")),
                                                 CurrentVersion = (string)aiElement.Element(XName.Get("Version")),
                                                 DownloadLink = (string)aiElement.Element(XName.Get("DownladLink")),
                                                 Owner = (string)aiElement.Element(XName.Get("Owner")),
                                                 InstallationFolder = (string)aiElement.Element(XName.Get("InstallationFolder")),
                                                 Icon = (string)aiElement.Element(XName.Get("Icon")),
                                             };
            List<NAppInfo> _appInfos = appInfos.ToList<NAppInfo>();
            foreach (NAppInfo _appInfo in _appInfos)
            {
                // With an empty Owner, AppFolder starts with a backslash, and trimming it avoids a
                // doubled separator. For example, with no owner or installation folder and Name
                // Demo.zip, the info file is LocalAppsFolder\Demo\Demo.zip.txt.
                string appFolder = _appInfo.AppFolder.TrimStart('\\');
                try
                {
                    string localInfoPath = Path.Combine(StoreContainer.LocalAppsFolder + "\\" + appFolder, _appInfo.Name + ".txt");
                    // Owner, InstallationFolder, Name and Icon come from the store document, so
                    // the resolved path must lie under LocalAppsFolder before the file is read.
                    if (IsInsideAppsFolder(localInfoPath) && File.Exists(localInfoPath))
                    {
                        foreach (string line in File.ReadAllLines(localInfoPath))
                        {
                            string[] attribute = line.Split(':');
                            // Only the first Version line counts, and only the text between the
                            // first and second colon is kept, so "Version: 1.2" gives 1.2.
                            if (attribute.Length > 1 && attribute[0].Trim().Equals("Version", StringComparison.OrdinalIgnoreCase))
                            {
                                _appInfo.LocalVersion = attribute[1].Trim();
                                break;
                            }
                        }
                    }

                }
                catch (System.Exception)
                {
                }
                try
                {
                    if (!string.IsNullOrEmpty(_appInfo.Icon))
                    {
                        string iconFilePath = Path.Combine(StoreContainer.LocalAppsFolder + "\\" + appFolder, _appInfo.Icon);
                        string storeFile = Path.GetFileName(storeUrl);
                        string _icons = storeUrl.Replace(storeFile, _appInfo.Icon);
                        if (IsInsideAppsFolder(iconFilePath) && System.IO.File.Exists(iconFilePath))
                        {
                            BitmapImage bitmap = new BitmapImage();
                            bitmap.BeginInit();
                            // OnLoad reads the whole file at EndInit so the file is not left open,
                            // and IgnoreImageCache makes a replaced icon load fresh instead of
                            // coming from WPF's cache.
                            bitmap.CacheOption = BitmapCacheOption.OnLoad;
                            bitmap.CreateOptions = BitmapCreateOptions.IgnoreImageCache;
                            bitmap.UriSource = new Uri(iconFilePath);
                            bitmap.EndInit();
                            _appInfo.Image = bitmap;
                        }
                    }
                }
                catch (System.Exception)
                {
                }
                // The entry is added even when its info or icon could not be read, because
                // failures in both blocks are swallowed.
                this.StoreApps.Add(_appInfo);
            }
        }

        /// <summary>
        /// The appended separator stops a sibling such as Projects2 from matching Projects as a
        /// prefix, and GetFullPath resolves .. segments before the comparison. An empty
        /// LocalAppsFolder falls back to the current directory.
        /// </summary>
        private static bool IsInsideAppsFolder(string path)
        {
            string baseFolder = Path.GetFullPath(string.IsNullOrEmpty(LocalAppsFolder) ? Directory.GetCurrentDirectory() : LocalAppsFolder)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Scans recursively for the current extension; when that is .biproj, .biapp files are
        /// listed too, so both kinds appear in LocalProjects. An empty extension matches every
        /// file, which leaves the .txt and .png filter to exclude info files.
        /// </summary>
        public void LoadProjects()
        {
            LocalProjects.Clear();
            if (!Directory.Exists(LocalAppsFolder))
                Directory.CreateDirectory(LocalAppsFolder);

            var allOErpFiles = Directory.GetFiles(LocalAppsFolder, "*" + App_Extension, SearchOption.AllDirectories);

            LoadProjects(allOErpFiles);
            if (App_Extension == ".biproj")
            {
                var allOOldErpFiles = Directory.GetFiles(LocalAppsFolder, "*.biapp", SearchOption.AllDirectories);
                LoadProjects(allOOldErpFiles);
            }
        }
        public void LoadProjects(string[] files)
        {
            foreach (var file in files)
            {
                //pick up existing project files
                if (!file.EndsWith(".txt", StringComparison.OrdinalIgnoreCase) && !file.EndsWith(".png", StringComparison.OrdinalIgnoreCase))
                {
                    FileInfo fileInfo = new FileInfo(file);
                    NAppInfo appInfo = new NAppInfo
                    {
                        Store = this,
                        Name = fileInfo.Name,
                        FilePath = fileInfo.FullName,
                    };
                    try
                    {
                        string localInfoPath = file + ".txt";
                        if (File.Exists(localInfoPath))
                        {
                            foreach (string line in File.ReadAllLines(localInfoPath))
                            {
                                string[] attribute = line.Split(':');
                                if (attribute.Length > 1)
                                {
                                    string attributeString = attribute[0].Trim();
                                    if (attributeString.Equals("Version", StringComparison.OrdinalIgnoreCase))
                                    {
                                        appInfo.LocalVersion = attribute[1].Trim();
                                    }
                                }
                            }
                        }
                    }
                    catch (System.Exception)
                    {
                    }
                    this.LocalProjects.Add(appInfo);
                }
            }
        }

        /// <summary>
        /// Errors, including a malformed URL, are swallowed, so callers can tell a failure only by
        /// checking whether the file exists.
        /// </summary>
        public void DownloadFile(string urlAddress, string location)
        {
            using (WebClient client = new WebClient())
            {
                try
                {
                    Uri Uri = new Uri(urlAddress);
                    client.DownloadFile(Uri, location);
                }
                catch (System.Exception)
                {
                }
            }
        }
    }
}
