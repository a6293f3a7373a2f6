/*
 * Base for executers that target a named database object. It carries the object's kind, its name
 * and its list of parameters. The list is set up for XML serialisation of mixed provider parameter
 * types.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Data.Common;
using System.Data.SqlClient;
using System.ComponentModel.Design;
using Oracle.ManagedDataAccess.Client;
using Cymevio.Common.Utility;
using Cymevio.Database.Provider.Util;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Objects.Procedure
{
    public class BaseDbObjectExecuter
    {
        /// <summary>
        /// Starts as None; subclasses such as FunctionExecuter set the kind in their constructors.
        /// </summary>
        public DbObjectType DbObjectType { get; set; } = Objects.DbObjectType.None;

        List<DbParameter> parameters = new List<DbParameter>();

        string procedureName = string.Empty;
        public BaseDbObjectExecuter()
        {
        }


        public string DbObjectName
        {
            get
            {
                return procedureName;
            }
            set
            {
                procedureName = value;
            }
        }

      

        /// <summary>
        /// DbParameter is abstract, so each concrete type must be listed. This lets XmlSerializer
        /// write and read every Oracle, SQL Server or extended parameter as its own element type.
        /// </summary>
        [XmlArray("Parameters")]
        [XmlArrayItem(typeof(DbParameter))]
        [XmlArrayItem(typeof(OracleParameter))]
        [XmlArrayItem(typeof(SqlParameter))]
        [XmlArrayItem(typeof(DbParameterEx))]
        public List<DbParameter> Parameters
        {
            get
            {
                return parameters;
            }
            set
            {
                parameters = value;
            }
        }
    }
}
