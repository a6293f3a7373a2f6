/*
 * Represents a Google Spanner connection as three identifiers, project, instance and database.
 * ToString joins them into a single "Data Source" resource path. Init splits such a path back into
 * the three identifiers by position.
 */
using System;

using System.Data;
using System.Data.Common;

using System.Security.Cryptography;
using System.Xml.Serialization;
using System.ComponentModel.Design;
using Cymevio.Common.Utility;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Objects.Connection
{
    public class GoogleSpannerConnectionString : DbConnectionString 
    {
        string instanceId = "";
        string _ProjectId = "";
        string _databaseId = "";

        public string InstanceId
        {
            get
            {
                return instanceId;
            }
            set
            {
                instanceId = value;
            }
        }
        public string ProjectId
        {
            get
            {
                return _ProjectId;
            }
            set
            {
                _ProjectId = value;
            }
        }
        public string DatabaseId
        {
            get
            {
                return _databaseId;
            }
            set
            {
                _databaseId = value;
            }
        }
        public override string ToString()
        {
            // With project "p", instance "i" and database "d" the result is "Data
            // Source=projects/p/instances/i/databases/d".
            string connStr = "Data Source=projects/" + ProjectId + "/instances/" + InstanceId + "/databases/" + DatabaseId;

            ConnectionString = connStr;

            return ConnectionString;
        }

        public override void Init(string connStr)
        {
            // The string is split on plain semicolons here, not through SqlUtil.SplitToTokens as
            // in the other connection types.
            string[] values = connStr.Split(';');

            string source = Provider.Util.SqlUtil.GetValue("Data Source", values);

            // "projects/p/instances/i/databases/d" splits into six parts, so the identifiers sit
            // at indexes 1, 3 and 5.
            string[] elms = source.Split('/');

            // A shorter path sets only the identifiers it reaches; the rest keep their previous
            // values.
            if (elms.Length > 1)
            {
                ProjectId = elms[1];
            }

            if (elms.Length > 3)
            {
                InstanceId = elms[3];
            }

            if (elms.Length > 5)
            {
                DatabaseId = elms[5];
            }

     

        }
    }
}
