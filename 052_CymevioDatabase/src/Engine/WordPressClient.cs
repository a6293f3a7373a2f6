/*
 * Presents a WordPress site as two tables, Posts and Pages, over XML-RPC through the
 * WordPressSharp client. Open stores the URL and credentials, makes sure the source ends with
 * xmlrpc.php, builds the client and immediately calls InitSchema, so the fixed table layouts exist
 * as soon as the connection opens. Reads go from GetDataTable to GetData, which empties the
 * registered table and queries posts whose type is derived from the table name.
 */
using System;
using System.Data;
using System.Data.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Cymevio.Database.Data;
using Cymevio.Common.XmlClient;


namespace Cymevio.Database.Engine {
    using Objects;
    using Objects.Connection.Db;


    internal class WordPressClient : RestClient {

        #region Fields

        /// <summary>
        /// Null until Open runs; GetData calls it, so Open must come first.
        /// </summary>
        WordPressSharp.WordPressClient _wpClient;
        /// <summary>
        /// Created once with the object and filled again by each Open through Init.
        /// </summary>
        readonly XmlConnectionInfo _connInfo = new XmlConnectionInfo();
        #endregion

        #region DataConnection Overrides
        /// <summary>
        /// Connection string =  WordPress Url.
        /// </summary>
        /// <param name="connectionString"></param>
        public override void Open(string connectionString) {
            // Init ConnectionInfo
            _connInfo.Init(connectionString);

            DataSource = this._connInfo.Source;
            DataSourceProductName = "WordPress";
            DataSourceProductVersion = "1.0";
            if (!_connInfo.Source.EndsWith("xmlrpc.php", StringComparison.OrdinalIgnoreCase)) {
                _connInfo.Source += "/xmlrpc.php";
            }

            WordPressSharp.WordPressSiteConfig config = new WordPressSharp.WordPressSiteConfig();
            config.BaseUrl = DataSource;
            config.Username = this._connInfo.Username;
            config.Password = this._connInfo.Password;

            _wpClient = new WordPressSharp.WordPressClient(config);
            // CreateSchema
            this.InitSchema();


        }

        public override System.Data.DataTable GetDataTable(string tableName, DataTableEx result, ParseSelectSql sqlo, string sql) {
            string url = this._connInfo.Source + @"/" + tableName;

            return GetData("", "", tableName, url, sql);

        }

        internal override System.Data.DataTable GetData(string schema, string parent, string objectName, string url, string query) {
            // Fetches the table registered under objectName and clears its rows before the query.
            var rez = GetDataTable(objectName, null);
            rez.Clear();
            // TrimEnd removes every trailing lowercase 's', and the name is then lowercased:
            // "Posts" gives "post" and "Pages" gives "page".
            string tableName = objectName.TrimEnd('s');
            tableName = tableName.ToLowerInvariant();
            var posts = new WordPressSharp.Models.PostFilter();
            posts.PostType = tableName;
            // Asks for at most 100 posts per call.
            posts.Number = 100;
            var results = _wpClient.GetPosts(posts);
            return rez;

        }

        public override void InitSchema() {

            // Each table is registered before its columns are added; a column added without a type
            // holds strings.
            var posts = new DataTableEx("Posts");
            AddDataTable(posts);
            posts.Columns.Add("Id", typeof(int));
            posts.Columns.Add("AuthorID", typeof(string));
            posts.Columns.Add("DateCreated", typeof(DateTime));            
            posts.Columns.Add("Body");
            posts.Columns.Add("Title");
            posts.Columns.Add("Excerpt");
            posts.Columns.Add("Permalink");
            posts.Columns.Add("Categories");
            posts.Columns.Add("Tags");
            posts.Columns.Add("CustomFields");
            posts.Columns.Add("Terms");
            posts.Columns.Add("PostType");

            posts.Columns.Add("Text_More");
            //Pages
            var pages = new DataTableEx("Pages");
            AddDataTable(pages);

            //WP_Page
			pages.Columns.Add("Id", typeof(int));
			pages.Columns.Add("AuthorID", typeof(string));
            pages.Columns.Add("ParentPageID", typeof(int));
            pages.Columns.Add("PageOrder", typeof(int));			
            pages.Columns.Add("DateCreated", typeof(DateTime));
			pages.Columns.Add("Body");
			pages.Columns.Add("Title");
			pages.Columns.Add("Excerpt");            
            pages.Columns.Add("Tags");
            pages.Columns.Add("Text_More");
            pages.Columns.Add("Slug");
            pages.Columns.Add("AllowComments", typeof(bool));
            pages.Columns.Add("AllowPings", typeof(bool));

        }

        public override void Save() {
        }

        public override void SaveRows(string tableName, DbCommandBuilder cmdBuilder, DbTable dbTable, DataTable dataTable, DataRow[] rows) {
            // See what is updated

            foreach (DataRow rone in rows) {
                var idOne=(int)((DataRowEx)rone)["Id"];
                foreach (DataRow rtwo in TheDataSet.Tables[tableName].Rows) {
                    var idTwo = (int)((DataRowEx)rtwo)["Id"];
                }
            }
            
             
        }

        #endregion


    }
}
