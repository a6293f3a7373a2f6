/*
 * ProjectConfig keeps a bounded most-recently-used list of ProjectFile entries, with the oldest at
 * index 0 and the newest at the end, and serializes it as RecentFiles. ProjectFile extends
 * NAppInfo with a use time and its own FilePath, whose setter also fills Name. RecentProject and
 * RecentProjectCollection only hold a name and a full path.
 */
using Cymevio.Common.Framework.Data;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Xml.Serialization;

namespace Cymevio.Business.Logic.Data
{
    [Serializable]
    public class ProjectConfig : BaseSettings
    {
        /// <summary>
        /// Cap on RecentFiles; once the list is at the cap, noting a new path drops the oldest
        /// entry.
        /// </summary>
        public int RecentFilesMax = 20;

        private ObservableCollection<ProjectFile> recentFiles = new ObservableCollection<ProjectFile>();

        [XmlArray("RecentFiles")]
        [XmlArrayItem("ProjectFile")]
        public ObservableCollection<ProjectFile> RecentFiles
        {
            get { return recentFiles; }
            set { recentFiles = value; }
        }

        /// <summary>
        /// Matching is exact and case-sensitive after trimming. A path that is already listed moves
        /// to the end with a new time, so [a, b, c] noting a gives [b, c, a]. Null or empty paths
        /// are ignored, and any exception is swallowed.
        /// </summary>
        public void NoteRecentFiles(string filePath)
        {
            try
            {
                if (String.IsNullOrEmpty(filePath)) { return; }
                filePath = filePath.Trim();

                ProjectFile oErpFile = null;
                for (int i = 0; i < recentFiles.Count; i++)
                {
                    if (recentFiles[i].FilePath == filePath)
                    {
                        oErpFile = recentFiles[i];
                        break;
                    }
                }

                if (oErpFile != null)
                {
                    recentFiles.Remove(oErpFile);
                }
                // The cap check runs after a duplicate is removed, so re-noting a listed path in a
                // full list drops no other entry.
                if (recentFiles.Count >= RecentFilesMax)
                {
                    recentFiles.RemoveAt(0);
                }

                oErpFile = new ProjectFile();
                oErpFile.UseDateTime = DateTime.Now;
                oErpFile.FilePath = filePath;
                recentFiles.Add(oErpFile);
            }
            catch (Exception)
            {
            }
        }
    }
    [Serializable]
    public class RecentProject
    {
        private string fullPath = string.Empty;
        private string name = string.Empty;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string FullPath
        {
            get { return fullPath; }
            set { fullPath = value; }
        }
    }

    [Serializable]
    public class RecentProjectCollection : Common.Collection.BaseCollection<RecentProject>
    {
    }

    [Serializable]
    public class ProjectFile : NAppInfo
    {
        private DateTime addTime = DateTime.Now;
        private string filePath = string.Empty;

        public DateTime UseDateTime
        {
            get { return addTime; }
            set { addTime = value; }
        }
        /// <summary>
        /// Hides NAppInfo.FilePath, so code holding the object as NAppInfo reads and writes the
        /// base property instead. If GetFileName throws, Name keeps its old value and the path is
        /// still stored.
        /// </summary>
        public new string FilePath
        {
            get { return filePath; }
            set 
            {
                try
                {
                    this.Name = Path.GetFileName(value); 
                }
                catch (Exception)
                {
                }
                filePath = value; 
            }
        }
        /// <summary>
        /// Selection state for display; not serialized.
        /// </summary>
        [XmlIgnore]
        public bool IsSelected { get; set; }
    }
}
