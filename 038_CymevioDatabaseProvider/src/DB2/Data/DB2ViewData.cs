/*
 * Holds a DB2 view's catalog details on top of ViewData. It marks them for grid display and allows
 * binary serialization through [Serializable].
 */
namespace Cymevio.Database.Provider.DB2.Data
{
    using Cymevio.Database.Provider.Data.Database;
    using System;
    using System.ComponentModel;

    [Serializable]
    public class DB2ViewData : ViewData
    {
        /// <summary>
        /// Starts empty, so Status reads "" before it is set, while the other fields start as null.
        /// </summary>
        private string status = string.Empty;

        /// <summary>
        /// The parameterless constructor allows creation without a view name, for example by code
        /// that fills properties afterward.
        /// </summary>
        public DB2ViewData()
        {
        }

        public DB2ViewData(string viewName) : base(viewName)
        {
        }

        /// <summary>
        /// Status alone has a Description and lacks ReadOnly, so a property grid leaves it
        /// editable.
        /// </summary>
        [Category("Common"), Description("View Status")]
        public string Status
        {
            get
            {
                return this.status;
            }
            set
            {
                this.status = value;
            }
        }

        [Category("Common"), ReadOnly(true)]
        public string OWNER { get; set; }

        [ReadOnly(true), Category("Common")]
        public string SEQNO { get; set; }

        [Category("Common"), ReadOnly(true)]
        public string VIEWCHECK { get; set; }

        [Category("Common"), ReadOnly(true)]
        public string READONLY { get; set; }

        [ReadOnly(true), Category("Common")]
        public string VALID { get; set; }

        [ReadOnly(true), Category("Common")]
        public string QUALIFIER { get; set; }

        [ReadOnly(true), Category("Common")]
        public string FUNC_PATH { get; set; }

        [ReadOnly(true), Category("Common")]
        public string DEFINER { get; set; }
    }
}
