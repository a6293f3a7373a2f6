/*
 * Exposes SharePoint lists as tables through the OData client base. Open reuses the base
 * connection and sets the source up for LINQ and in-memory execution. InitSchema reads the site's
 * lists and registers one empty table per list title, and GetDataTable fetches a list's items by
 * title through GetData.
 */
namespace Cymevio.Database.Engine {
    using System;
    using System.Data;
    using System.Data.Common;
    using System.IO;
    using System.Linq;
    using Cymevio.Common.XmlClient;
    using Cymevio.Database.Objects;
    using Objects.Connection.Db;
    
    internal class SharePointClient : ODataClient {

        public override void Open(string connectionString) {

            base.Open(connectionString);
            DataSource = connInfo.Source;
            DataSourceProductName = "SharePoint";
            DataSourceProductVersion = "2.0";
            ExecutionType = QueryExecutionType.Linq;

            ExecuteInMemoryDb = true;
            ExecuteOnTheServer = true;

        }

        public override void InitSchema() {
            
            string url=connInfo.Source+"_api/lists/";            
            // Add All Lists!
            DatabaseName = Path.GetFileNameWithoutExtension(connInfo.Source.TrimEnd('/'));
            var ds = GetData("", "", "Lists", url, "");
            foreach(DataRow r in ds.Rows) {
                var rid = string.Empty;
                if (ds.Columns.Contains("Id")) {
                    rid = r["Id"].ToString();
                }
                // Each table starts empty, is named by the list Title and keeps its source row in
                // Tag.
                DataTableEx r1 = new DataTableEx(r["Title"].ToString());
                r1.Tag = r;
                AddDataTable(r1);
            }

        }

        public override System.Data.DataTable GetDataTable(string objectName, DataTableEx resultdt, ParseSelectSql sqlo, string sql) {
            // Example: "[My List]" becomes "My List" after bracket and whitespace trimming, then
            // "My%20List", which gives ".../_api/lists/getbytitle('My%20List')/items".
            string tableName = objectName.Trim('[');
            // Remove leading and trailing whitespace...
            tableName = tableName.TrimEnd();
            tableName = tableName.TrimStart();
            // Remove leading and trailing [];
            tableName = tableName.Trim(']');
            // Encode spaces for the request url
            tableName = tableName.Replace(" ", "%20");
            string look= Path.Combine(connInfo.Source, "_api/lists/getbytitle('" + tableName + "')/items");
            return GetData("lists", "", objectName, look, sql);
        }

        /// <summary>
        /// Names are compared exactly and case-sensitively; only these three are ignored.
        /// </summary>
        public override bool IgnoreColumn(string colName) {
            if (colName.Equals("FileSystemObjectType")||
                colName.Equals("ContentTypeId") ||
                colName.Equals("OData__UIVersionString") ) {
                return true;
            }
            else {
                return false;
            }
        }
    }
}
