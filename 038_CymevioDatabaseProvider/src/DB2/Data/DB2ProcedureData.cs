namespace Cymevio.Database.Provider.DB2.Data
{
    #region Using Directives

    using Cymevio.Database.Provider.Data.Database;

    #endregion

    /// <summary>
    /// The db 2 procedure data.
    /// </summary>
    public class DB2ProcedureData : ProcedureData
    {
        #region .Ctor

        /// <summary>
        /// Initializes a new instance of the DB2ProcedureData class.
        /// </summary>
        public DB2ProcedureData()
        {
        }

        /// <summary>
        /// Initializes a new instance of the DB2ProcedureData class.
        /// </summary>
        /// <param name="procName">The proc Name.</param>
        public DB2ProcedureData(string procName)
            : base(procName)
        {
        }

        #endregion

        /// <summary>
        /// Gets or sets PRO CS CHE MA.
        /// </summary>
        [System.ComponentModel.Category("Common")]
        [System.ComponentModel.ReadOnly(true)]
        public string PROCSCHEMA { get; set; }

        /// <summary>
        /// Gets or sets PRO CNA ME.
        /// </summary>
        [System.ComponentModel.Category("Common")]
        [System.ComponentModel.ReadOnly(true)]
        public string PROCNAME { get; set; }

        /// <summary>
        /// Gets or sets SPE CIF ICN AME.
        /// </summary>
        [System.ComponentModel.Category("Common")]
        [System.ComponentModel.ReadOnly(true)]
        public string SPECIFICNAME { get; set; }

        /// <summary>
        /// Gets or sets PROCEDURE ID.
        /// </summary>
        [System.ComponentModel.Category("Common")]
        [System.ComponentModel.ReadOnly(true)]
        public string PROCEDURE_ID { get; set; }

        /// <summary>
        /// Gets or sets DEFINER.
        /// </summary>
        [System.ComponentModel.Category("Common")]
        [System.ComponentModel.ReadOnly(true)]
        public string DEFINER { get; set; }

        /// <summary>
        /// Gets or sets PARM COUNT.
        /// </summary>
        [System.ComponentModel.Category("Common")]
        [System.ComponentModel.ReadOnly(true)]
        public string PARM_COUNT { get; set; }

        /// <summary>
        /// Gets or sets PARM SIGNATURE.
        /// </summary>
        [System.ComponentModel.Category("Common")]
        [System.ComponentModel.ReadOnly(true)]
        public string PARM_SIGNATURE { get; set; }

        /// <summary>
        /// Gets or sets ORIGIN.
        /// </summary>
        [System.ComponentModel.Category("Common")]
        [System.ComponentModel.ReadOnly(true)]
        public string ORIGIN { get; set; }

        /// <summary>
        /// Gets or sets DETERMINISTIC.
        /// </summary>
        [System.ComponentModel.Category("Common")]
        [System.ComponentModel.ReadOnly(true)]
        public string DETERMINISTIC { get; set; }

        /// <summary>
        /// Gets or sets FENCED.
        /// </summary>
        [System.ComponentModel.Category("Common")]
        [System.ComponentModel.ReadOnly(true)]
        public string FENCED { get; set; }

        /// <summary>
        /// Gets or sets NULL CALL.
        /// </summary>
        [System.ComponentModel.Category("Common")]
        [System.ComponentModel.ReadOnly(true)]
        public string NULLCALL { get; set; }

        /// <summary>
        /// Gets or sets LANGUAGE.
        /// </summary>
        [System.ComponentModel.Category("Common")]
        [System.ComponentModel.ReadOnly(true)]
        public string LANGUAGE { get; set; }

        /// <summary>
        /// Gets or sets IMP LEM ENT ATI ON.
        /// </summary>
        [System.ComponentModel.Category("Common")]
        [System.ComponentModel.ReadOnly(true)]
        public string IMPLEMENTATION { get; set; }

        /// <summary>
        /// Gets or sets CLASS.
        /// </summary>
        [System.ComponentModel.Category("Common")]
        [System.ComponentModel.ReadOnly(true)]
        public string CLASS { get; set; }

        /// <summary>
        /// Gets or sets JAR ID.
        /// </summary>
        [System.ComponentModel.Category("Common")]
        [System.ComponentModel.ReadOnly(true)]
        public string JAR_ID { get; set; }

        /// <summary>
        /// Gets or sets PARM STYLE.
        /// </summary>
        [System.ComponentModel.Category("Common")]
        [System.ComponentModel.ReadOnly(true)]
        public string PARM_STYLE { get; set; }

        /// <summary>
        /// Gets or sets CONTAINS SQL.
        /// </summary>
        [System.ComponentModel.Category("Common")]
        [System.ComponentModel.ReadOnly(true)]
        public string CONTAINS_SQL { get; set; }

        /// <summary>
        /// Gets or sets DBINFO.
        /// </summary>
        [System.ComponentModel.Category("Common")]
        [System.ComponentModel.ReadOnly(true)]
        public string DBINFO { get; set; }

        /// <summary>
        /// Gets or sets PROGRAM TYPE.
        /// </summary>
        [System.ComponentModel.Category("Common")]
        [System.ComponentModel.ReadOnly(true)]
        public string PROGRAM_TYPE { get; set; }

        /// <summary>
        /// Gets or sets RESULT SETS.
        /// </summary>
        [System.ComponentModel.Category("Common")]
        [System.ComponentModel.ReadOnly(true)]
        public string RESULT_SETS { get; set; }

        /// <summary>
        /// Gets or sets VALID.
        /// </summary>
        [System.ComponentModel.Category("Common")]
        [System.ComponentModel.ReadOnly(true)]
        public string VALID { get; set; }

        /// <summary>
        /// Gets or sets REMARKS.
        /// </summary>
        [System.ComponentModel.Category("Common")]
        [System.ComponentModel.ReadOnly(true)]
        public string REMARKS { get; set; }
    }
}
