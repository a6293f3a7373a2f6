/*
 * Treats an XML file as a database. Open derives a database name from the file name and loads the
 * file into TheDataSet, reading the schema either from the file itself or from a separate XSD.
 * Save writes the set back the same way, as the connection options direct. XmlHttpClient reuses
 * Open but reads from a URL and never saves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Xml;
using System.Data;
using System.Data.Common;
using System.IO;

using Cymevio.Common.XmlClient;
using Newtonsoft.Json.Linq;

namespace Cymevio.Database.Engine.XMLEngine {
    using Base;
    using Data;
    using Objects;
    using Objects.Connection.Db;
    

    internal class XmlFileClient : BaseDataClient {


        /// <summary>
        /// ext and folderPath are both set from cv.Source in Open.
        /// </summary>
        public string ext = string.Empty;
        public string folderPath = string.Empty;

        protected XmlConnectionInfo cv;
        #region DataConnection Overrides

        public override void InitSchema() {
        }
        public override void Open(string connectionString) {


            this.cv = new XmlConnectionInfo(connectionString);

            this.DataSource = cv.Source;
            this.DataSourceProductName = "Xml";
            this.DataSourceProductVersion = "2.0";

            ExecuteInMemoryDb = true;
            ExecuteOnTheServer = false;


            var dbname = Path.GetFileNameWithoutExtension(cv.Source);
            // For example, source "C:\data\.xml" gives an empty name, which is replaced by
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

        public override List<string> GetDatabaseList() {
            // Returns a single entry, the current database.
            return new List<string> { DatabaseName };
        }

        
        public override void Save() {

            if (cv.WriteSchemaToSeparateFile) {

                // The schema path is SchemaSource when set; otherwise it is the source with ".xml"
                // replaced by ".xsd", so "data.xml" gives "data.xsd". The replacement is
                // case-sensitive and changes every occurrence.
                var tempSchemaFile = cv.SchemaSource != string.Empty ? cv.SchemaSource : cv.Source.Replace(".xml", ".xsd");

                //Write Schema to a seperate file...
                this.TheDataSet.Clone().WriteXml(tempSchemaFile, XmlWriteMode.WriteSchema);
                // Clone copies structure but not rows, so the first write produces the schema
                // alone and this one writes the rows without it.
                this.TheDataSet.WriteXml(cv.Source, XmlWriteMode.IgnoreSchema);
            } else {
                if (cv.WriteSchema) {
                    this.TheDataSet.WriteXml(cv.Source, XmlWriteMode.WriteSchema);
                } else {
                    this.TheDataSet.WriteXml(cv.Source, XmlWriteMode.IgnoreSchema);
                }
            }

        }

        public override void ReadData() {
            // Does nothing when LoadDataOnConnection is false. Clear removes rows but keeps tables
            // and columns.
            if (this.LoadDataOnConnection) {

                this.TheDataSet.Clear();

                if (this.cv.WriteSchemaToSeparateFile) {
                    //Read Schema from a seperate file...
                    var schemaFile = cv.SchemaSource != string.Empty ? cv.SchemaSource : cv.Source.Replace(".xml", ".xsd");
                    // && binds tighter than ||, so an explicit SchemaSource is always tried, while
                    // a derived path is used only if it differs from the source and exists. For
                    // "data.xml" with no "data.xsd" on disk, or for a source without ".xml", the
                    // source is read alone in Auto mode.
                    if (cv.SchemaSource != string.Empty || schemaFile != cv.Source && File.Exists(schemaFile)) {
                        var error = false;
                        try {
                            this.TheDataSet.ReadXml(schemaFile, XmlReadMode.ReadSchema);
                        } catch (Exception ) {
                            error = true;
                        }
                        if (error) {
                            //If is been renamed, Schema source may be incorrect so read original source!
                            this.TheDataSet.ReadXml(cv.Source, XmlReadMode.ReadSchema);
                        } else {
                            this.TheDataSet.ReadXml(cv.Source, XmlReadMode.IgnoreSchema);
                        }
                    } else {
                        this.TheDataSet.ReadXml(cv.Source);
                    }
                } else {
                    this.TheDataSet.ReadXml(cv.Source, XmlReadMode.Auto);
                    TheDataSet.DataSetName = DatabaseName;// For Rename functionality.
                }
            }
        }
        #endregion

    }

    /// <summary>
    /// Reads the XML from the URL in cv.Source and ignores LoadDataOnConnection. It inherits Open,
    /// which calls this ReadData.
    /// </summary>
    internal class XmlHttpClient : XmlFileClient {
        public override void ReadData() {

            try {
                WebRequest wr = WebRequest.Create(cv.Source);
                if (wr == null) {
                    throw new Exception("Could not create Web request with:" + cv.Source);
                }
                using (HttpWebResponse objHWebRes = wr.GetResponse() as HttpWebResponse) {
                    // DTDs are parsed, but with no resolver, no external resource they reference
                    // is fetched.
                    var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Parse, XmlResolver = null };
                    using (XmlReader reader = XmlReader.Create(objHWebRes.GetResponseStream(), settings)) {
                        this.TheDataSet.ReadXml(reader);
                    }
                }
            } catch (Exception) {


                // Rethrows the original exception with its stack trace.
                throw;
            }

        }

        /// <summary>
        /// Nothing is written back to the URL source.
        /// </summary>
        public override void Save() {

        }
    }
        

}
