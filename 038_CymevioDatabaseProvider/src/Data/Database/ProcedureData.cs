namespace Cymevio.Database.Provider.Data.Database
{
    #region Using Directives

    using System;
    using System.Collections.Generic;

    using Cymevio.Database.Provider.DB2.Data;
    using Cymevio.Database.Provider.Oracle.Data;
    using Cymevio.Database.Provider.PostgreSQL.Data;
    using Cymevio.Database.Provider.SQLServer.Data;

    #endregion

    /// <summary>
    /// Store information about database procedures
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlInclude(typeof(OracleProcedureData))]
    [System.Xml.Serialization.XmlInclude(typeof(SqlProcedureData))]
    [System.Xml.Serialization.XmlInclude(typeof(DB2ProcedureData))]
    [System.Xml.Serialization.XmlInclude(typeof(PostgreSQLProcedureData))]
    public class ProcedureData : DbBaseData
    {
        #region Private Attributes

        /// <summary>
        /// The definition.
        /// </summary>
        private string definition = string.Empty;

        /// <summary>
        /// The description.
        /// </summary>
        private string description = string.Empty;

        /// <summary>
        /// The parameters.
        /// </summary>
        private List<JalvaRiaParameter> parameters = new List<JalvaRiaParameter>();

        /// <summary>
        /// The schema.
        /// </summary>
        private string schema = string.Empty;

        /// <summary>
        /// The catalog.
        /// </summary>
        private string catalog = string.Empty;

        /// <summary>
        /// The creation time.
        /// </summary>
        private string creationTime = string.Empty;

        /// <summary>
        /// The modification time.
        /// </summary>
        private string modificationTime = string.Empty;

        #endregion
        #region .Ctor

        /// <summary>
        /// Initializes a new instance of the ProcedureData class.
        /// </summary>
        public ProcedureData()
        {
            // Sets the object type in the parameterless constructor as well, so instances created
            // by the XML serializer, which uses this constructor, are still marked as procedures.
            // Every string field starts empty rather than null, and Parameters starts as an empty
            // list. The XmlInclude attributes on the class let XmlSerializer write and read the
            // engine-specific subclasses wherever a ProcedureData is declared.
            this.DbObjectType = DbObjectType.Procedure;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">Name</param>
        public ProcedureData(string name)
        {
            // Sets only the name. Schema, catalog and NormalizedName are left at their defaults
            // because no provider is given.
            Name = name;
            this.DbObjectType = DbObjectType.Procedure;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="schema">Schema</param>
        /// <param name="name">Name</param>
        /// <param name="provider">Database Provider Object to be used with NormalizedName</param>
        public ProcedureData(string schema, string name, DatabaseProvider provider)
            : base(schema, name, provider)
        {
            // Runs after the base constructor, so the procedure type replaces any object type the
            // base set.
            this.DbObjectType = DbObjectType.Procedure;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets definition.
        /// </summary>
        [System.ComponentModel.Category("Common")]
        public string Definition { get { return this.definition; } set { this.definition = value; } }

        /// <summary>
        /// Gets or sets description.
        /// </summary>
        [System.ComponentModel.Category("Common")]
        public string Description { get { return this.description; } set { this.description = value; } }

        /// <summary>
        /// Gets or sets parameters.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public List<JalvaRiaParameter> Parameters { get { return this.parameters; } set { this.parameters = value; } }

        /// <summary>
        /// Gets or sets schema.
        /// </summary>
        [System.ComponentModel.Category("Common")]
        public string Schema { get { return this.schema; } set { this.schema = value; } }

        /// <summary>
        /// Gets or sets catalog.
        /// </summary>
        [System.ComponentModel.Category("Common")]
        public string Catalog { get { return this.catalog; } set { this.catalog = value; } }

        /// <summary>
        /// Gets or sets Creation Time.
        /// </summary>
        [System.ComponentModel.Category("Common")]
        public string CreationTime { get { return this.creationTime; } set { this.creationTime = value; } }

        /// <summary>
        /// Gets or sets Modification Time.
        /// </summary>
        [System.ComponentModel.Category("Common")]
        public string ModificationTime { get { return this.modificationTime; } set { this.modificationTime = value; } }

        #endregion


    }
}
