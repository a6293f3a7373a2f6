/*
 * Serializable project model whose item tree lives in SubItems. Entries placed in Items are merged
 * into SubItems, both when Items is assigned and whenever SubItems is read, so Items ends up
 * empty. SQL scripts sit in their own event-raising collection, and the folder list stays outside
 * that merge.
 */
using System;
using System.Collections.Generic;
using Cymevio.Database.Main.Data.Project.SQL;
using Cymevio.Database.Provider.Data;
using Cymevio.Database.Provider;
using Cymevio.Common.Framework.Settings;
using System.Xml.Serialization;
using Cymevio.Common.Framework.Data;
using Cymevio.Framework.Data;
using SE = System.ComponentModel;


namespace Cymevio.Database.Main.Data.Project
{
    [Serializable]
    public class ProjectData : BaseProjectData
    {
        private List<BaseProjectItem> subitems = new List<BaseProjectItem>();
        private List<FolderData> folders = new List<FolderData>();
        private List<BaseProjectItem> items = new List<BaseProjectItem>();
        private SQLFileCollection scripts = new SQLFileCollection();

        public ProjectData()
        {
        }

        /// <summary>
        /// Lets the XML serializer write folder, connection, SQL file and plain file entries under
        /// distinct element names within one mixed list.
        /// </summary>
        [XmlElementAttribute(Type = typeof(FolderData))]
        [XmlElementAttribute(Type = typeof(ConnectionData))]
        [XmlElementAttribute(Type = typeof(SQLFileData))]
        [XmlElementAttribute(Type = typeof(FileData))]
        [SE.Browsable(false)]
        public List<BaseProjectItem> SubItems
        {
            get
            {
                // Example: with two entries in items and three in subitems, this read returns five
                // entries and leaves items empty.
                if (items != null && items.Count > 0)
                {
                    subitems.AddRange(items);
                    items.Clear();
                }
                return subitems;
            }
            set { subitems = value; }
        }

        [XmlArray("Folders")]
        [XmlArrayItem("FolderData")]
        [SE.Browsable(false)]
        [Obsolete]
        public List<FolderData> Folders
        {
            get { return folders; }
            set { folders = value; }
        }

        [XmlArray("Items")]
        [XmlArrayItem("BaseProjectItem")]
        [SE.Browsable(false)]
        public List<BaseProjectItem> Items
        {
            get { return items; }
            set
            {
                // The Clear below empties the very list passed in, since items now refers to it,
                // and a null value throws in the loop.
                items = value;
                foreach (BaseProjectItem item in items)
                {
                    subitems.Add(item);
                }
                items.Clear();
            }
        }
        
        [XmlArray("SQLScripts")]
        [XmlArrayItem("SQLFileData")]
        [SE.Browsable(false)]
        public SQLFileCollection SQLScripts
        {
            get { return scripts; }
            set { scripts = value; }
        }
    }

}
