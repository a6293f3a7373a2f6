/*
 * Pairs a notifying collection type with the recent-project record it stores.
 */
using System;

namespace Cymevio.Database.Main.Data.Settings
{
    /// <summary>
    /// Inherits AddItem and RemoveItem, so listeners hear of changes made through those methods but
    /// not through plain Add.
    /// </summary>
    [Serializable()]
    public class RecentProjectCollection : BaseCollection<RecentProject>
    {
        public RecentProjectCollection()
        {
        }
    }

    [Serializable()]
    public class RecentProject
    {
        /// <summary>
        /// Both strings start empty rather than null.
        /// </summary>
        private string name = string.Empty;
        private string fullPath = string.Empty;
        public RecentProject()
        {
        }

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
}
