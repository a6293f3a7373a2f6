/*
 * Connects to Amazon SimpleDB and maps its domains and select results onto the shared
 * database-provider model. InternConnect parses the connection string and builds the client, which
 * ExecuteQuery and LoadCollections then use, so both depend on a connect having run first. Query
 * results pass from ExecuteQuery, which gathers the result pages, to GetQueryResult, which turns
 * the items into DataTable rows.
 */
using System.Collections.Generic;
using Amazon.Runtime;
using Amazon.SimpleDB;
using Amazon.SimpleDB.Model;
using Cymevio.Database.Objects;

namespace Cymevio.Database.Provider.Amozon
{
    public class AmazonSimpleDBProvider : DatabaseProvider
    {
        IAmazonSimpleDB client;
        public AmazonSimpleDBProvider():base()
        {
            ProviderType = ProviderType.AmazonSimpleDB;
        }

        SimpleDBConnectionInfo rsci;

        /// <summary>
        /// Takes the database name, access key, secret key and client settings from the parsed
        /// connection info; the database name becomes CurrentDatabaseName.
        /// </summary>
        internal override void InternConnect(string connectionString)
        {
             rsci = new SimpleDBConnectionInfo();
             rsci.Init(connectionString);
             CurrentDatabaseName = rsci.Database;
             client = new AmazonSimpleDBClient(rsci.AccessKey, rsci.SecretKey, rsci.ConnStrBuilder);
        }

         /// <summary>
         /// Only the Collection type is loaded here; for any other type this method does nothing.
         /// </summary>
         internal override void _GetCustomDbObjects(DbObjectCategory dboCat, DbObjectType dboType, DbObjectContainer dba)
        {
            if (dboType == DbObjectType.Collection)
            {
                LoadCollections(dba as DBase);
            }
        }
        public override DbObjectType GetDataObjectType()
        {
            return DbObjectType.Collection;
        }
        public override List<DbObjectType> GetDataSchemaObjects()
        {
            return new List<DbObjectType>() { DbObjectType.Collection };
        }

        /// <summary>
        /// Clears the Collection category of CurrentDatabase and refills it with one DbDomain for
        /// each domain name returned by a single ListDomains call.
        /// </summary>
        internal void LoadCollections(DBase dbdata)
        {
            DbObjectCollection<DbObject> domcat = CurrentDatabase[DbObjectType.Collection];
            domcat.Clear();
            ListDomainsResponse response = client.ListDomains(new ListDomainsRequest());
            foreach (var cat in response.DomainNames)
            {
                DbDomain domObj = new DbDomain(cat, this);
                domcat.Add(domObj);
            }
        }

        public override System.Data.DataTable ExecuteQuery(System.Data.DataTable resultdt, string tabName, string cmd, System.Data.Common.DbParameter[] parameters)
        {
            SelectRequest request = new SelectRequest() { SelectExpression = cmd};
            var response =client.Select(request);
            var next = response;
            // Follows NextToken and appends each page's items to the first response, unless the
            // command contains " limit " in any letter case; for example, "select * from City
            // limit 10" stops after the first call.
            while (!string.IsNullOrEmpty(next.NextToken) && cmd.IndexOf(" limit ", System.StringComparison.OrdinalIgnoreCase) < 0)
            {
                request.NextToken = next.NextToken;
                next = client.Select(request);
                response.Items.AddRange(next.Items);
            }
             
            return GetQueryResult(response, resultdt, tabName);
        }

        /// <summary>
        /// Needs resultdt to be a DataTableEx, because rows are created through the cast rtab. The
        /// first pass adds a string column for every attribute name seen on any item, and the
        /// second adds one row per item.
        /// </summary>
        private System.Data.DataTable GetQueryResult(SelectResponse response, System.Data.DataTable resultdt, string tableName)
        {
            var rtab = resultdt as DataTableEx;
            resultdt.BeginInit();
            foreach (var item in response.Items)
            {
                foreach (var attr in item.Attributes)
                {
                    if (!resultdt.Columns.Contains(attr.Name))
                    {
                        resultdt.Columns.Add(attr.Name);
                    }
                }
            }
            resultdt.EndInit();

            resultdt.BeginLoadData();
            foreach (var item in response.Items)
            {
                DataRowEx resrow = rtab.NewRow();
                resultdt.Rows.Add(resrow);
                // The row's Tag keeps the SimpleDB item name, which is not stored as a column.
                resrow.Tag = item.Name;
                {
                    // Attributes that an item lacks stay DBNull; if an item repeats an attribute
                    // name, the last value written wins.
                    foreach (Amazon.SimpleDB.Model.Attribute attr in item.Attributes)
                    {
                        resrow[attr.Name] = attr.Value;
                    }
                }
            }
            resultdt.EndLoadData();
            return resultdt;
        }

        public override List<DbObjectCategory> GetServerObjects()
        {
            List<DbObjectCategory> dbcatlist = new List<DbObjectCategory>();
            DbObjectCategory doCatDbases = new DbObjectCategory("Databases", DbObjectType.Database, ImageLib.DatasourceList16);
            dbcatlist.Add(doCatDbases);
            return dbcatlist;
        }
        /// <summary>
        /// Returns the same single Domains category as GetSchemaObjects.
        /// </summary>
        public override List<DbObjectCategory> GetBackupSchemaObjects()
        {
            List<DbObjectCategory> dbcatlist = new List<DbObjectCategory>();
            DbObjectCategory doCatDomain = new DbObjectCategory("Domains", DbObjectType.Domain, ImageLib.DatasourceList16);
           
            dbcatlist.Add(doCatDomain);
            return dbcatlist;
        }

        public override List<DbObjectCategory> GetSchemaObjects()
        {
            List<DbObjectCategory> dbcatlist = new List<DbObjectCategory>();
            DbObjectCategory doCatDomain = new DbObjectCategory("Domains", DbObjectType.Domain, ImageLib.DatasourceList16);
            dbcatlist.Add(doCatDomain);
            return dbcatlist;
        }

        /// <summary>
        /// Returns fixed text of three lines joined with the platform newline.
        /// </summary>
        public override string GetSampleQuery()
        {
            string txt = "--Sample AQL Query" + System.Environment.NewLine;
            txt += "FOR ccc IN City FILTER ccc.Name =='Afyon' " + System.Environment.NewLine;
            txt += "RETURN ccc";
            return txt;
 
        }
    }

}
