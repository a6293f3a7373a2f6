using System;
using System.Xml.Serialization;

namespace Cymevio.Database.Main.Data.Settings
{
    /// <summary>
    /// Structure for a remembered project file path
    /// </summary>
    [Serializable()]
    public class ProjectFile
    {
        /// <summary>
        /// Defaults to the local time at construction; deserialized values overwrite it.
        /// </summary>
        private DateTime addTime = DateTime.Now;
        /// <summary>
        /// Compared by exact string match in NoteRecentFiles, so case or separator differences
        /// count as different files.
        /// </summary>
        private string filePath = string.Empty;

        /// <summary>
        /// Constructor
        /// </summary>
        public ProjectFile()
        {
        }

        /// <summary>
        /// Gets or sets the time the file was opened.
        /// </summary>
        /// <value>The added time.</value>
        public DateTime AddTime
        {
            get
            {
                return addTime;
            }
            set
            {
                addTime = value;
            }
        }

        /// <summary>
        /// Gets or sets the path to the file.
        /// </summary>
        /// <value>The file path.</value>
        public string FilePath
        {
            get
            {
                return filePath;
            }
            set
            {
                filePath = value;
            }
        }
    }
}
