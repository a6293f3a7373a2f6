/*
 * Extends the AdvTree Node with a node kind and flags that record which kinds of child data a node
 * has already loaded. NodeType sorts explorer nodes, from hosts and connections through databases
 * and tables down to columns, indexes and project files. CustomNodeImages names positions in the
 * explorer's image list. The kind starts as None and every flag as false until callers set them.
 */
using System;
using DevComponents.AdvTree;

namespace Cymevio.Scripting.Editor
{
    /// <summary>
    /// An inherited node class to define node type.
    /// </summary>
    public class CustomTreeNode : Node
    {
        /// <summary>
        /// Type of the node.
        /// </summary>
        public enum NodeType
        {
            /// <summary>
            /// The values are explicit and have gaps (9 jumps to 16, 25 to 32). Code must not
            /// assume a continuous range or work out one kind from another by arithmetic.
            /// </summary>
            Root = 1,
            Connection = 2,
            Database = 3,
            DbObject = 4,
            Tables = 5,
            Views = 6,
            Procedures = 7,
            Functions = 8,
            SQL = 9,
            Folder = 16,
            SQLFile = 17,
            Host = 18,
            Connections = 19,
            /// <summary>
            /// None is also the default kind of a new node.
            /// </summary>
            None = 20,
            Table = 21,
            View = 22,
            Procedure = 23,
            Column = 24,
            Index = 25,

            /// <summary>
            /// Undefined (32) is a separate member from None (20).
            /// </summary>
            Undefined = 32,

            Indexes=33,
            Columns=34,
            Triggers=35,

            Project = 36,

            CustomFolder = 37,            
            CustomFile = 38,


            ViewColumns = 39,
            Collections = 40,
            Domains = 41,
            Schemas = 42,
            Sequences = 43,
            Users = 44,
        }

        /// <summary>
        /// Images of the data source explorer's image list, by index (its SetKeyName order).
        /// </summary>
        public enum CustomNodeImages
        {
            /// <summary>
            /// Because these are positions, adding an image earlier in that list shifts it, and
            /// every value after it must change to match.
            /// </summary>
            Database16 = 3,             // db16.gif
            FolderClosed = 4,           // FolderClosed.ico
            PrimaryKeyIndex = 5,        // PrimaryKeyIndex.png
            CollectionList = 6,         // file_16x16.gif
            Column = 9,                 // Column_16.png
            View = 10,                  // view16.gif
            Procedure = 11,             // procedure16.gif
            Index = 12,                 // indexes16.png
            DatabaseOnline16 = 20,      // db16_h.gif
            TableNew16 = 22,            // table16.gif
            TableTrigger = 26,          // Table Trigger.png
            PrimaryKey = 27,            // pk.png
            ForeignKey = 28,            // fk.png
            DataSource = 29,            // Datasource List.png
        }

        public NodeType TreeNodeType
        {
            get { return nodeType; }
            set { nodeType = value; }
        }

        /// <summary>
        /// Backed by dataRetrieved; each of these flags is a plain stored value with no loading
        /// logic behind it.
        /// </summary>
        public bool IsColumnDataRetrieved
        {
            get { return dataRetrieved; }
            set { dataRetrieved = value; }
        }

        public bool IsIndexDataRetrieved
        {
            get { return isIndexdataRetrieved; }
            set { isIndexdataRetrieved = value; }
        }

        public bool IsTriggerDataRetrieved
        {
            get { return isTriggerdataRetrieved; }
            set { isTriggerdataRetrieved = value; }
        }

        public bool IsViewDataRetrieved
        {
            get { return isViewDataRetrieved; }
            set { isViewDataRetrieved = value; }
        }
               
        public bool IsProcedureDataRetrieved
        {
            get { return isProcedureDataRetrieved; }
            set { isProcedureDataRetrieved = value; }
        }

        /// <summary>
        /// Leaves the name and text unset and the kind None.
        /// </summary>
        public CustomTreeNode()
        {            
        }

        public CustomTreeNode(string nodeName, NodeType nodeType)
        {
            // The same string serves as both the node's Name and its displayed Text.
            this.Name = nodeName;
            this.Text = nodeName;
            TreeNodeType = nodeType;
        }

        /// <summary>
        /// Defaults for a new node: kind None and nothing retrieved.
        /// </summary>
        private NodeType nodeType = NodeType.None;
        private bool dataRetrieved = false;
        private bool isIndexdataRetrieved = false;
        private bool isTriggerdataRetrieved = false;
        private bool isViewDataRetrieved = false;
        private bool isProcedureDataRetrieved = false;
    }
}
