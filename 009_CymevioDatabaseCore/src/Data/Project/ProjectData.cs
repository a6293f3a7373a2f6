/*
 * Holds the serializable contents of a project: its items, obsolete folders and SQL scripts.
 * SubItems is the main list. Entries that XmlSerializer reads from the "Items" array land in items
 * first and are then moved into subitems, so code that reads SubItems sees both sources in one
 * list.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;
using Cymevio.Database.Provider;
using Cymevio.Database.Core.Data.Project.SQL;
using Cymevio.Common.Framework.Data;
using Cymevio.Framework.Data;

namespace Cymevio.Database.Core.Data.Project
{
    /// <summary>
    /// The XmlElement attributes on SubItems let XmlSerializer write and read FileData,
    /// ConnectionData, FolderData and SQLFileData entries as bare elements named after their types.
    /// </summary>
    [Serializable]
    public class ProjectData : BaseProjectData
    {
        private List<BaseProjectItem> subitems = new List<BaseProjectItem>();

        /// <summary>
        /// Seznam polozek
        /// Pri serializaci je nutno akceptovat jeste ostatni datove typy
        /// </summary>
        [XmlElement(Type=typeof(FileData))]
        [XmlElement(Type=typeof(ConnectionData))]
        [XmlElement(Type=typeof(FolderData))]
        [XmlElement(Type=typeof(SQLFileData))]
        [Browsable(false)]
        public List<BaseProjectItem> SubItems
        {
            // Any entries still waiting in items are appended to subitems and items is cleared.
            // For example, if three entries were read from Items, the first read appends those
            // three, and a second read finds Count 0 and returns subitems unchanged.
            get
            {
                // Polozky nactene do kolekce Items se presunou do SubItems
                if (items != null && items.Count > 0)
                {
                    subitems.AddRange(items);
                    items.Clear();
                }
                return subitems;
            }
            set
            {
                // Replaces the list wholesale. Entries waiting in items stay there until the next
                // get.
                subitems = value;
            }
        }

        private List<FolderData> folders = new List<FolderData>();

        /// <summary>
        /// Kolekce datovych Foldero
        /// </summary>
        [XmlArray("Folders"), XmlArrayItem("FolderData"), Browsable(false)]
        [Obsolete]
        public List<FolderData> Folders
        {
            get { return folders; }
            set { folders = value; }
        }

        private List<BaseProjectItem> items = new List<BaseProjectItem>();

        /// <summary>
        /// Nová kolekce, která je při serializaci hledána
        /// </summary>
        [XmlArray("Items"), XmlArrayItem("BaseProjectItem"), Browsable(false)]
        public List<BaseProjectItem> Items
        {
            get { return items; }
            // Stores the incoming list, passes its entries on to SubItems, and then empties that
            // same list object.
            set
            {
                items = value;

                //Zkopiruje se nactene pole do pole SubItems
                foreach (BaseProjectItem bdi in items)
                {
                    this.SubItems.Add(bdi);
                }

                items.Clear();
            }
        }

        /// <summary>
        /// Serialized under a "SQLScripts" element, each entry written as "SQLFileData".
        /// </summary>
        private SQLFileCollection scripts = new SQLFileCollection();
        /// <summary>
        /// Kolekce SQL Scriptu
        /// </summary>
        [XmlArray("SQLScripts"), XmlArrayItem("SQLFileData"), Browsable(false)]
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
