/*
 * Loads a JSON document into TheDataSet, from either a local .json file or a URL, using
 * JObjectToDataSetConverter. Save writes the whole set back as indented JSON. Open sets up names
 * and paths much like the XML client but reads through its own ReadData. A source read from a URL
 * is flagged so that Save leaves it alone.
 */
using System;
using System.Net;
using System.Xml;
using System.Data;
using System.Data.Common;
using System.IO;
using Newtonsoft.Json;
using Cymevio.Common.XmlClient;
using Newtonsoft.Json.Linq;

namespace Cymevio.Database.Engine.XMLEngine {
    using File = System.IO.File;
    using Base;
    using Data;
    using Objects;
    using Objects.Connection.Db;
    
    using Cymevio.Database.Provider.Converter;
    using Cymevio.Common;

    internal class JsonFileClient : XmlFileClient {

        /// <summary>
        /// Set by ReadData when the source is not a .json path; Save then returns without writing.
        /// </summary>
        bool isWebSource = false;

        #region DataConnection Overrides
        public override void Open(string connectionString) {

            ExecuteInMemoryDb = true;
            ExecuteOnTheServer = false;
            // Open does not call the base Open, so everything it needs, including cv, is set here
            // before ReadData runs.
            cv = new XmlConnectionInfo(connectionString);

            var dbname = Path.GetFileNameWithoutExtension(cv.Source);
            // For example, a source of ".json" has no file-name part, so the set is called
            // "Database".
            if (dbname == string.Empty) {
                dbname = "Database";
            }
            DatabaseName = dbname;




            DataSource = folderPath;
            ext = Path.GetExtension(cv.Source);
            folderPath = Path.GetDirectoryName(cv.Source);

            TheDataSet.DataSetName = dbname;
            ReadData();




        }

        public override void ReadData() {
            // Only the suffix is tested, without regard to case; any other source, including a
            // local file with another extension, is fetched as a URL.
            if (cv.Source.EndsWith(".json", StringComparison.OrdinalIgnoreCase)) {
                this.ReadDataFromFile();
            } else {
                isWebSource = true;
                this.ReadDataFromUrl(cv.Source);
            }
        }
        public void ReadDataFromFile() {
            var jsonFile = File.ReadAllText(cv.Source);

            // The file name without extension names the table, so "orders.json" gives "orders".
            var tableName = Path.GetFileNameWithoutExtension(cv.Source);
            var currTable = JObjectToDataSetConverter.ConvertToDataSet(jsonFile, tableName, null);

            foreach (DataTable t in currTable.Tables) {
                // A DataTable can belong to only one DataSet, so each converted table is copied
                // into TheDataSet before the converter's set is disposed.
                var newTb = t.Copy();
                TheDataSet.Tables.Add(newTb);
            }

            currTable.Dispose();
            return;
        }
        public void ReadDataFromUrl(string url) {
           

            WebRequest wr = WebRequest.Create(url);
            if (wr == null) {
                throw new Exception("Could not create Web request with:" + cv.Source);
            }
            using (HttpWebResponse objHWebRes = wr.GetResponse() as HttpWebResponse) {
                using (Stream receiveStream = objHWebRes.GetResponseStream()) {

                    using (TextReader readStream = new StreamReader(receiveStream)) {

                        // Passes an empty table name, unlike the file path.
                        var currTable = JObjectToDataSetConverter.ConvertToDataSet(readStream.ReadToEnd(),"",null);
                        foreach (DataTable t in currTable.Tables) {
                            var newTb = t.Copy();
                            TheDataSet.Tables.Add(newTb);
                        }
                        currTable.Dispose();

                        return;
                    }
                }
            }



        }

        
        public override void Save() {
            if (isWebSource)
                return;
            // JSON Ignore!
            string jsonStr = Newtonsoft.Json.JsonConvert.SerializeObject(this.TheDataSet, new Newtonsoft.Json.JsonSerializerSettings() {
                Formatting = Newtonsoft.Json.Formatting.Indented,
                ReferenceLoopHandling = Newtonsoft.Json.ReferenceLoopHandling.Ignore
            });

            // Overwrites the source file with the serialized set; reference loops in the object
            // graph are skipped instead of raising a serialization error.
            File.WriteAllText(cv.Source, jsonStr);
        }
        #endregion

    }
}
