/*
 * Extends ViewData with three string attributes of a view: owner, definer and status. Description
 * and Category attributes group them under "Common" for property-grid display. The class is marked
 * Serializable so instances can be serialized.
 */
using System;
using System.ComponentModel;
using Cymevio.Database.Provider.Data.Database;
namespace Cymevio.Database.Provider.MySQL.Data {
    [Serializable]
    public class MySQLViewData : ViewData {
        /// <summary>
        /// Backing fields start as empty strings, so unset values read as "" rather than null.
        /// </summary>
        private String owner = string.Empty;
        private String definer = string.Empty;
        private String status = string.Empty;

        public MySQLViewData() { }
        /// <summary>
        /// Passes the view name to the ViewData base constructor.
        /// </summary>
        public MySQLViewData(string viewName) : base(viewName) { }

        #region custom attributes
        [Description("View Owner"), Category("Common")]
        public String Owner {
            get { return owner; }
            set { owner = value; }
        }

        [Description("View Definer"), Category("Common")]
        public String Definer {
            get { return definer; }
            set { definer = value; }
        }

        [Description("View Status"), Category("Common")]
        public String Status {
            get { return status; }
            set { status = value; }
        }
        #endregion
    }
}
