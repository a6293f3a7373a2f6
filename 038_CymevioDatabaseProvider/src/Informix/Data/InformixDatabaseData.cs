/*
 * Extends the general database data with an Informix owner, collation and character set, each
 * stored as a string. The properties carry Category, ReadOnly and Description attributes, so a
 * property grid shows them under Common and blocks editing there. Code can still assign them
 * through the setters.
 */
namespace Cymevio.Database.Provider.Informix.Data
{
    using System.ComponentModel;

    using Cymevio.Database.Provider.Data;
    using Cymevio.Database.Provider.Data.Database;

    public class InformixDatabaseData : DatabaseData
    {
        #region Constructors and Destructors

        /// <summary>
        /// These fields start as empty strings rather than null, so the getters return empty text
        /// until a value is set.
        /// </summary>
        private string owner = string.Empty;
        private string defaultCollation = string.Empty;
        private string defaultCharSet = string.Empty;

        public InformixDatabaseData()
            : base()
        { }

        public InformixDatabaseData(string dbName)
            : base(dbName)
        { }

        [Category("Common"),
            ReadOnly(true),
            Description("Database collation")]
        public string Owner
        {
            get { return owner; }
            set { owner = value; }
        }

        [Category("Common"),
            ReadOnly(true),
            Description("Database collation")]
        public string Collation
        {
            get { return defaultCollation; }
            set { defaultCollation = value; }
        }

        [Category("Common"),
            ReadOnly(true),
            Description("Database character set")]
        public string CharacterSet
        {
            get { return defaultCharSet; }
            set { defaultCharSet = value; }
        }
        #endregion
    }
}
