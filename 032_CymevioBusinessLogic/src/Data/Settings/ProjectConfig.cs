/*
 * Keeps a serializable most-recently-used list of project files, stored in XML as a RecentFiles
 * element with ProjectFile items. NoteRecentFiles trims the path and removes any existing entry
 * for it. It then drops the oldest entry if the list is full and appends a new timestamped
 * ProjectFile at the end, so the newest path is always last. Any exception during this update is
 * swallowed.
 */
using Cymevio.Common.Framework.Data;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace Cymevio.Business.Logic.Data.Settings
{
    [Serializable]
    public class ProjectConfig : BaseSettings
    {
        /// <summary>
        /// Public field, not a property; NoteRecentFiles compares the list count against it before
        /// each add.
        /// </summary>
        public int RecentFilesMax = 10;

        /// <summary>
        /// 最近文档
        /// </summary>
        [XmlArray("RecentFiles")]
        [XmlArrayItem("ProjectFile")]
        public ObservableCollection<ProjectFile> RecentFiles
        {
            get { return recentFiles; }
            set { recentFiles = value; }
        }
        private ObservableCollection<ProjectFile> recentFiles = new ObservableCollection<ProjectFile>();

        /// <summary>
        /// 添加最近使用文件
        /// </summary>
        /// <param name="filePath"></param>
        public void NoteRecentFiles(string filePath)
        {
            try
            {
                // Null or empty paths are ignored, but a whitespace-only path passes here and is
                // trimmed to an empty string.
                if (string.IsNullOrEmpty(filePath))
                {
                    return;
                }
                filePath = filePath.Trim();
                ProjectFile projectItem = null;
                // Uses exact, case-sensitive string equality on the trimmed path, and only the
                // first match is taken.
                for (int i = 0; i < recentFiles.Count; i++)
                {
                    if (recentFiles[i].FilePath == filePath)
                    {
                        projectItem = recentFiles[i];
                        break;
                    }
                }
                if (projectItem != null)
                {
                    recentFiles.Remove(projectItem);
                }
                // Removing the existing entry first matters. When a path already in a full list of
                // 10 is noted again, the count drops to 9, so nothing else is evicted.
                if (recentFiles.Count >= RecentFilesMax)
                {
                    // Index 0 is the oldest entry because new items are always appended at the
                    // end.
                    recentFiles.RemoveAt(0);
                }
                ProjectFile item = new ProjectFile();
                item.UseDateTime = DateTime.Now;
                item.FilePath = filePath;
                recentFiles.Add(item);
            }
            catch (Exception)
            {
            }
        }

    }

    [Serializable()]
    public class RecentProjectCollection : Cymevio.Common.Collection.BaseCollection<RecentProject>
    {

    }

    [Serializable]
    public class ProjectFile
    {

        #region Constructors

        public ProjectFile()
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// 使用时间
        /// </summary>
        public DateTime UseDateTime
        {
            get { return addTime; }
            set { addTime = value; }
        }
        public string FilePath
        {
            get { return filePath; }
            set { filePath = value; }
        }
        /// <summary>
        /// Backing field for UseDateTime. It defaults to the construction time until a value is
        /// assigned.
        /// </summary>
        private DateTime addTime = DateTime.Now;
        private string filePath = string.Empty;
        #endregion

    }
}
