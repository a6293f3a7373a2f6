/*
 * Describes one app or project entry. The store loader fills its descriptive and version fields
 * from XML, while local scans set Name and FilePath. AppFolder turns Owner, InstallationFolder and
 * Name into a relative folder path, and StoreInfo and LocalInfo format fields as text lines.
 */
using System;
using System.IO;
using System.Windows.Media;
using System.Xml.Serialization;
using Cymevio.Business.Logic.Project.Management;

namespace Cymevio.Business.Logic.Data
{
    [Serializable]
    public class NAppInfo
    {
        public string DownloadLink { get; set; } = "";

        /// <summary>
        /// Back-reference to the owning container, kept out of XML output.
        /// </summary>
        [XmlIgnore]
        public StoreContainer Store;
        public string CurrentVersion { get; set; } = "";
        /// <summary>
        /// Shows "..." until a local version has been read from an info file.
        /// </summary>
        public string LocalVersion { get; set; } = "...";
        public string Owner { get; set; } = "";
        public string Description { get; set; } = "";
        public string Copyright { get; set; } = "";
        public string License { get; set; } = "";

        /// <summary>
        /// Name is not serialized; ProjectFile rebuilds it from FilePath whenever that is set.
        /// </summary>
        [XmlIgnore]
        public string Name { get; set; } = "";
        public string FilePath { get; set; } = "";

        public string InstallationFolder { get; set; } = "";
        public string Icon { get; set; }
        public ImageSource Image { get; set; }
        /// <summary>
        /// Name loses its extension. Owner comes first, then InstallationFolder unless it equals
        /// Owner ignoring case. Owner Tools, InstallationFolder Beta and Name Demo.zip give
        /// Tools\Beta\Demo; with both folders empty the result is \Demo.
        /// </summary>
        public string AppFolder
        {
            get
            {
                string appFoler = Path.GetFileNameWithoutExtension(Name);
                string appOwner = "";
                if (!string.IsNullOrEmpty(Owner))
                {
                    appOwner = Owner;
                }
                if (!string.IsNullOrEmpty(InstallationFolder) && !Owner.Equals(InstallationFolder, StringComparison.OrdinalIgnoreCase))
                {
                    appOwner += "\\" + InstallationFolder;
                }
                return appOwner + "\\" + appFoler;
            }
        }
        public bool UpdateToNewVersion { get; set; }
        
        public bool EnableSlider { get; set; }
        public string StoreInfo
        {
            get
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                sb.AppendLine("Name: " + this.Name);
                sb.AppendLine("Current  Version: " + this.CurrentVersion);
                sb.AppendLine("Local Version: " + this.LocalVersion);
                sb.AppendLine("Owner: " + this.Owner);
                sb.AppendLine("Description: " + this.Description);
                return sb.ToString();
            }
        }
        public string LocalInfo
        {
            get
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                sb.AppendLine("Name:" + this.Name);
                sb.AppendLine("Version:" + this.LocalVersion);
                return sb.ToString();
            }
        }
    }
}
