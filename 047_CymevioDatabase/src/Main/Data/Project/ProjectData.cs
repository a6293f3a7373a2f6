/*
 * Holds a project's item tree for XML storage, plus folder and SQL script lists. Entries placed in
 * the Items list are merged into SubItems, by the Items setter at once and by the SubItems getter
 * on each read, so SubItems ends up holding them all.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using Cymevio.Framework.Data;
using Cymevio.Common.Framework.Data;
using Cymevio.Database.Provider;
using Cymevio.Database.Main.Data.Project.SQL;

namespace Cymevio.Database.Main.Data.Project
{
    /// <summary>
    /// The main project class.
    /// </summary>
    [Serializable()]
    public class ProjectData : BaseProjectData
    {
        private List<BaseProjectItem> subitems = new List<BaseProjectItem>();
        private List<FolderData> folders = new List<FolderData>();
        private List<BaseProjectItem> items = new List<BaseProjectItem>();
        private SQLFileCollection scripts = new SQLFileCollection();
        /// <summary>
        /// Constructor
        /// </summary>
        public ProjectData()
        {
        }

        /// <summary>
        /// Each XmlElement maps a concrete item type to its own element name, so one list of base
        /// items can serialize mixed types.
        /// </summary>
        [XmlElement(Type = typeof(FolderData))]
        [XmlElement(Type = typeof(FileData))]
        [XmlElement(Type = typeof(SQLFileData))]
        [XmlElement(Type = typeof(ConnectionData))]
        [Browsable(false)]
        public List<BaseProjectItem> SubItems
        {
            get
            {
                // Example: with 3 subitems and 2 items, a read returns a list of 5 and empties
                // items; a read with items empty changes nothing.
                if (items != null && items.Count > 0)
                {
                    subitems.AddRange(items);
                    items.Clear();
                }
                return subitems;
            }
            set
            {
                subitems = value;
            }
        }

        [XmlArray("Folders"),
        XmlArrayItem("FolderData"),
        Obsolete()]
        [Browsable(false)]
        public List<FolderData> Folders
        {
            get
            {
                return folders;
            }
            set
            {
                folders = value;
            }
        }

        [XmlArray("Items"),
        XmlArrayItem("BaseProjectItem")]
        [Browsable(false)]
        public List<BaseProjectItem> Items
        {
            get
            {
                return items;
            }
            set
            {
                // The given list becomes the field and is then emptied, so the caller's list is
                // cleared; a null value throws in the foreach, and no duplicate check is made.
                items = value;
                foreach (BaseProjectItem item in items)
                {
                    subitems.Add(item);
                }
                items.Clear();
            }
        }

        [XmlArray("SQLScripts"),
        XmlArrayItem("SQLFileData"),
        Browsable(false)]
        public SQLFileCollection SQLScripts
        {
            get
            {
                return scripts;
            }
            set
            {
                scripts = value;
            }
        }
    }
}
