using System;
using System.Collections.Generic;
using Cymevio.Common.Framework.Data;
using System.Xml.Serialization;

namespace Cymevio.Database.Main.Data.Settings
{
    /// <summary>
    /// Structure for all remembered configuration settings
    /// </summary>
    [Serializable()]
    public class ProjectConfig : BaseSettings
    {
        /// <summary>
        /// Ordered oldest first; the newest file is always at the end.
        /// </summary>
        private List<ProjectFile> recentFiles = new List<ProjectFile>();
        /// <summary>
        /// Public field, so it is serialized and a saved value replaces 10 on load.
        /// </summary>
        public int RecentFilesMax = 10;
        /// <summary>
        /// Constructor
        /// </summary>
        public ProjectConfig()
        {
        }

        [XmlArray("RecentFiles"), XmlArrayItem("ProjectFile")]
        public List<ProjectFile> RecentFiles
        {
            get
            {
                return recentFiles;
            }
            set
            {
                recentFiles = value;
            }
        }

        /// <summary>
        /// Notes a recently opened project file in the project config.
        /// </summary>
        /// <param name="filePath">The file path to note.</param>
        public void NoteRecentFiles(string filePath)
        {
            try
            {
                // Throws on a null path; the catch below swallows it and the list is left
                // unchanged.
                filePath = filePath.Trim();
                // Removes only the first match; the break stops the loop since the list is
                // changed.
                for (int i = 0; i < recentFiles.Count; i++)
                {
                    ProjectFile file = recentFiles[i];
                    if (file.FilePath == filePath)
                    {
                        recentFiles.Remove(file);
                        break;
                    }
                }

                // Drops the oldest entry once full. With max 10 and 10 entries, one is removed and
                // the new one makes 10 again.
                if (recentFiles.Count >= RecentFilesMax)
                    recentFiles.RemoveAt(0);

                ProjectFile tmp = new ProjectFile();
                tmp.FilePath = filePath;
                recentFiles.Add(tmp); //add the project file back to the end so it's the most recent again
            }
            catch (Exception ex)
            {
                // Errors are only written to the console and not rethrown.
                Console.WriteLine(ex.Message);
            }
        }
    }
}
