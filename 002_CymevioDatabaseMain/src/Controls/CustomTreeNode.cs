/*
 * A tree node for the DevComponents AdvTree control that carries a NodeType tag saying what kind
 * of item it stands for, plus five flags recording whether column, index, trigger, view and
 * procedure details have already been fetched for it. Nothing in this class loads data or reads
 * the flags; callers set them through the properties so that data already fetched is not fetched
 * again.
 */
using System;
using DevComponents.AdvTree;

namespace Cymevio.Database.Main.Controls
{
    public class CustomTreeNode : DevComponents.AdvTree.Node
    {
        /// <summary>
        /// The values are explicit and not contiguous (Procedures = 7 jumps to Folder = 16, and
        /// Index = 25 jumps to Undefined = 32), so anything that stores or compares them as numbers
        /// depends on these exact values, and a new member needs an unused number.
        /// </summary>
        public enum NodeType
        {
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
            None = 20,
            Table = 21,
            View = 22,
            Procedure = 23,
            Column = 24,
            Index = 25,
            Undefined = 32,
            Indexes = 33,
            Columns = 34,
            Triggers = 35,
            Project = 36,
            CustomFolder = 37,
            CustomFile = 38,
            ViewColumns = 39,
            Collections = 40,
            Domains = 41,
            Schemas = 42,
            Sequences = 43,
            Users = 44
        }

        // Custom "node" stuff
        private NodeType m_TreeNodeType;
        /// <summary>
        /// Every flag starts false, meaning "not fetched yet", and only changes when a caller sets
        /// it.
        /// </summary>
        private bool m_IsColumnDataRetrieved = false;
        private bool m_IsIndexDataRetrieved = false;
        private bool m_IsTriggerDataRetrieved = false;
        private bool m_IsViewDataRetrieved = false;
        private bool m_IsProcedureDataRetrieved = false;

        public CustomTreeNode()
        {
            // A node built without arguments is tagged None until a caller assigns TreeNodeType.
            m_TreeNodeType = NodeType.None;
        }

        public CustomTreeNode(string nodeName, NodeType nodeType)
        {
            m_TreeNodeType = NodeType.None;

            // Name and Text both get nodeName, so the node's key and its visible label start out
            // the same.
            Name = nodeName;
            Text = nodeName;
            TreeNodeType = nodeType;
        }

        #region Custom properteis
        public NodeType TreeNodeType
        {
            get { return m_TreeNodeType; }
            set { m_TreeNodeType = value; }
        }

        public bool IsColumnDataRetrieved
        {
            get { return m_IsColumnDataRetrieved; }
            set { m_IsColumnDataRetrieved = value; }
        }

        public bool IsIndexDataRetrieved
        {
            get { return m_IsIndexDataRetrieved; }
            set { m_IsIndexDataRetrieved = value; }
        }

        public bool IsTriggerDataRetrieved
        {
            get { return m_IsTriggerDataRetrieved; }
            set { m_IsTriggerDataRetrieved = value; }
        }

        public bool IsViewDataRetrieved
        {
            get { return m_IsViewDataRetrieved; }
            set { m_IsViewDataRetrieved = value; }
        }

        public bool IsProcedureDataRetrieved
        {
            get { return m_IsProcedureDataRetrieved; }
            set { m_IsProcedureDataRetrieved = value; }
        }
        #endregion
    }
}
