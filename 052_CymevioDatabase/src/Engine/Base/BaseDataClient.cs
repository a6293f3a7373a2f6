/*
 * An abstract base for data clients that keeps every table in one in-memory DataSetEx and serves
 * lookups, row writes, schema listings and joins from it. Reads go through GetDataTable, which
 * tries a table's full name and then its last dotted part; the four-argument overload returns a
 * DataTableEx copy whose rows each carry a Tag pointing back at the stored row. SaveRows follows
 * those Tags to push edits and deletes back into the stored rows. SaveRows, AddDataTable,
 * AcceptChanges and Close all call Save, which is empty here, as are ReadData and Open.
 * WebExcuteCmd posts a command to a REST endpoint, turns the reply into rows and throws when the
 * reply reads as an error.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml;
using Cymevio.Common.XmlClient;
using Cymevio.Data.Base;
using Cymevio.Database.Data;
using Cymevio.Database.Data.Serializer;
using Cymevio.Database.Engine.Helper;
using Cymevio.Database.Objects;
using Cymevio.Database.Parser;
using Cymevio.Database.Provider;

    namespace Cymevio.Database.Engine.Base
    {
        /// <summary>
        /// Subclasses override Open, ReadData and Save to fill and persist TheDataSet, while the
        /// members here work only on that dataset.
        /// </summary>
        internal abstract class BaseDataClient : IDataClient
        {
            private DatabaseType _databaseType;

            private string _dataSource = string.Empty;
            /// <summary>
            /// Defaults to true and is exposed as LoadDataOnConnection.
            /// </summary>
            private bool _LoadData = true;
            public bool IsWebSource = false;
            public string DataSourceProductVersion = "";
            internal string _DataSourceProductName = "";
            
            #region Constructor

            protected BaseDataClient()
            {
            }
            #endregion

            /// <summary>
            /// Empty hook for subclasses that load data into TheDataSet.
            /// </summary>
            public virtual void ReadData() { }

            /// <summary>
            /// Empty hook called by AddDataTable, AcceptChanges, SaveRows and Close, but not by
            /// Drop or RejectChanges, so overriding it decides how and when writes persist.
            /// </summary>
            public virtual void Save() { }

            #region IDataClient Members

            public DatabaseType DatabaseType
            {
                get { return _databaseType; }
                set { _databaseType = value; }
            }
            public String DataSource
            {
                get { return _dataSource; }
                set { _dataSource = value; }
            }
            public string FilePath { get; set; }
            public Stream FileAsStream { get; set; }
            public DataSetEx MetaDataSet { get; set; }

            /// <summary>
            /// Starts as an empty dataset. TheDataSet can replace it, and DatabaseName reads and
            /// writes this object's DataSetName.
            /// </summary>
            private DataSetEx _dataset = new DataSetEx();

            public DataSetEx TheDataSet
            {
                get { return _dataset; }
                set { _dataset = value; }
            }
            public bool LoadDataOnConnection
            {
                get { return _LoadData; }
                set { _LoadData = value; }
            }
            public bool IsDataPaged { get; set; }
            public string DatabaseName
            {
                get { return _dataset.DataSetName; }
                set
                {
                    // An empty string is ignored, so the dataset keeps its previous name.
                    if (value != string.Empty)
                    {
                        _dataset.DataSetName = value;
                    }
                }
            }
            public virtual string DataSourceProductName
            {
                get { return _DataSourceProductName; }
                set { _DataSourceProductName = value; }
            }

            /// <summary>
            /// Defaults to InMemoryLinq until a caller or subclass sets it.
            /// </summary>
            private QueryExecutionType _ExecutionType = QueryExecutionType.InMemoryLinq;

            public QueryExecutionType ExecutionType
            {
                get { return _ExecutionType; }
                set { _ExecutionType = value; }
            }

            private bool _InMemoryDatabase;
            public bool ExecuteInMemoryDb
            {
                get { return _InMemoryDatabase; }
                set { _InMemoryDatabase = value; }
            }

            /// <summary>
            /// Defaults to true, unlike the in-memory flag above, which starts false.
            /// </summary>
            private bool _ExecuteOnTheServerSide = true;
            public bool ExecuteOnTheServer
            {
                get { return _ExecuteOnTheServerSide; }
                set { _ExecuteOnTheServerSide = value; }
            }

            private object _dataClient;
            public object InternalClient
            {
                get { return _dataClient; }
                set { _dataClient = value; }
            }
            
            public object ObjectInstance { get; set; }

            public List<BaseQueryInfo> QueryList { get; set; }
            public Assembly ObjectAssembly { get; set; }

            public virtual DbTable CreateDbTable(string tableName, DatabaseProvider provider)
            {
                var dbObject = new DbTable(tableName, provider);

                return dbObject;
                
            }

            public virtual void ChangeDatabase(String dbName)
            {
            }

            /// <summary>
            /// The base version drops filePath and forwards only the connection string to the
            /// one-argument Open.
            /// </summary>
            public virtual void Open(String connStr, String filePath)
            {
                Open(connStr);
            }
            public virtual void Open(String connStr)
            {                                
            }
            /// <summary>
            /// Removing a table that is not present is a no-op. Save is not called, so a drop
            /// persists only through a later write or Close.
            /// </summary>
            public virtual void Drop(String tableName)
            {
                if (TheDataSet.Tables.Contains(tableName))
                {
                    TheDataSet.Tables.Remove(tableName);                 
                }
            }
            /// <summary>
            /// Close saves but does not dispose, so TheDataSet stays usable afterwards.
            /// </summary>
            public virtual void Close()
            {
                Save();
            }
            #endregion

            #region Data Access Methods

            public DataTableCollection Tables()
            {
                return _dataset.Tables;
            }

            /// <summary>
            /// Tries the full name first and then the part after the last dot, so "dbo.Orders"
            /// finds a table stored as "dbo.Orders" or as "Orders". Returns null when neither
            /// exists.
            /// </summary>
            public virtual DataTable GetDataTable(String tableName, DataTableEx result)
            {
                String tblName;
                if (tableName.Contains('.'))
                {
                    tblName = tableName.Substring(tableName.LastIndexOf('.') + 1);
                }
                else
                {
                    tblName = tableName;
                }

                DataTable datatable = _dataset.Tables[tableName];

                if (datatable == null)
                {
                    datatable = _dataset.Tables[tblName];
                }

                return datatable;
            }
            /// <summary>
            /// Uses the same two-step lookup as GetDataTable, as a separate virtual point for
            /// subclasses that read from their source.
            /// </summary>
            public virtual DataTable GetDataTableFromSource(String tableName)
            {
                var tblName = tableName.Contains('.') ? tableName.Substring(tableName.LastIndexOf('.') + 1) : tableName;

                var datatable = _dataset.Tables[tableName];
                if (datatable == null)
                {
                    datatable = _dataset.Tables[tblName];
                }

                return datatable;
            }
            /// <summary>
            /// When a table of that name exists, the incoming rows are imported as copies and the
            /// passed table itself is not attached. Otherwise the table object itself is added,
            /// which throws if it already belongs to another DataSet.
            /// </summary>
            public virtual void AddDataTable(DataTable table)
            {
                if (_dataset.Tables.Contains(table.TableName))
                {
                    var dtEx = _dataset.Tables[table.TableName];
                    foreach (DataRow row in table.Rows)
                    {
                        dtEx.ImportRow(row);
                    }
                }
                else
                {
                    _dataset.Tables.Add(table);
                }
                Save();
            }            
            /// <summary>
            /// Marks all rows Unchanged and then saves, so pending Added, Modified and Deleted
            /// states are lost to later SaveRows calls.
            /// </summary>
            public void AcceptChanges()
            {
                _dataset.AcceptChanges();
                Save();
            }
            public void RejectChanges()
            {
                _dataset.RejectChanges();
            }
            /// <summary>
            /// Unlike GetRowCountAsLong, which returns 0, this throws when the table is not found,
            /// because GetDataTable returns null.
            /// </summary>
            public virtual long GetRowCount(String tableName)
            {
                var tbl = GetDataTable(tableName, null);
                return tbl.Rows.Count;
            }

            /// <summary>
            /// Strips outer double quotes and keeps the last dotted part as a fallback name. For
            /// example, dbo."Orders" gives the parts dbo and "Orders", so the fallback becomes
            /// Orders.
            /// </summary>
            public virtual DataTable GetDataTable(String tableName, DataTableEx result, ParseSelectSql sqlobj, String sql)
            {
                var tableName1 = tableName;
                string[] names = tableName1.Split('.');
                string name = names[names.Length - 1];
                name = name.Trim('"');
                tableName1 = tableName.Trim('"');
                //remove all alias names
                if (name.IndexOf("AS", StringComparison.OrdinalIgnoreCase) != -1)
                {
                    // Keeps the last dotted part before " AS ", trimmed; for example "dbo.Orders AS o"
                    // becomes "Orders".
                    name = Regex.Split(name, @"\s+AS\s+", RegexOptions.IgnoreCase)[0].Trim();
                }

                // The full name with its outer quotes trimmed wins over the last-part fallback.
                var table1 = _dataset.Tables[tableName1] ??
                             _dataset.Tables[name];

                if (table1 == null)
                {
                    // Unlike the two-argument GetDataTable, a miss here throws instead of
                    // returning null.
                    throw new Exception("Could not find the table:" + name);
                }

                // Callers get a copy, so their edits reach the stored rows only through SaveRows.
                return CopyToDataTableEx(table1, result);
            }
            /// <summary>
            /// Fills the given DataTableEx or a new one named after the source. A passed table that
            /// already has a column with the same name makes Columns.Add throw.
            /// </summary>
            private static DataTableEx CopyToDataTableEx(DataTable table, DataTableEx dtEx)
            {
                if (dtEx == null)
                {
                    dtEx = new DataTableEx(table.TableName);
                }
                
                // BeginInit and EndInit bracket the column definitions so the schema is applied as
                // one step.
                dtEx.BeginInit();
                // Copy the DataTable's structure
                foreach (DataColumn col in table.Columns)
                    dtEx.Columns.Add(new DataColumnEx(col.ColumnName, col.DataType));
                // Hold the end of the column definitions
                dtEx.EndInit();
                // BeginLoadData suspends notifications, index upkeep and constraints while the
                // rows are loaded.
                dtEx.BeginLoadData();
                // Copy the source DataTable's rows
                foreach (DataRow dr in table.Rows)
                {
                    DataRowEx row = dtEx.NewRow();
                    //copy the row values into our new row
                    row.ItemArray = dr.ItemArray;
                    // The Tag link to the stored row is what SaveRows uses to apply deletes and
                    // edits.
                    row.Tag = dr;
                    dtEx.Rows.Add(row);
                }
                // Marks every copied row Unchanged, so later changes by the caller show up as
                // Added, Modified or Deleted for SaveRows.
                dtEx.AcceptChanges();
                dtEx.EndLoadData();
                return dtEx;
            }
            /// <summary>
            /// Looks up tableName as an exact key with no dotted fallback. Rows in Unchanged or
            /// Detached state are skipped. Deleted and Modified rows must be DataRowEx rows built
            /// by CopyToDataTableEx, because their Tag must hold the stored row.
            /// </summary>
            public virtual void SaveRows(String tableName, DbCommandBuilder cmdBuilder, 
                DbTable dbTable, DataTable dataTable, DataRow[] rows)
            {
                var dtEx = TheDataSet.Tables[tableName];

                foreach (DataRow row in rows)
                {
                    //step 1:
                    //Add new row
                    if (row.RowState == DataRowState.Added)
                    {
                        // ImportRow keeps the Added state, so the stored row stays Added until
                        // AcceptChanges runs on the dataset.
                        dtEx.ImportRow(row);
                    }
                    //step 2:
                    //delete a row
                    else if (row.RowState == DataRowState.Deleted)
                    {
                        // The values of a deleted row cannot be read, so the stored row is found
                        // through the Tag, which is not a column value.
                        var dr = (DataRow)((DataRowEx)row).Tag;
                        dtEx.Rows.Remove(dr);
                    }
                    //step 3:
                    //update a row
                    else if (row.RowState == DataRowState.Modified)
                    {
                        // Copies the current values of the edited copy over the stored row it was
                        // made from.
                        var dr = (DataRowEx)row;
                        ((DataRow)dr.Tag).ItemArray = dr.ItemArray;                        
                    }
                }
                Save();                
            }
            #endregion

            #region IDisposable Members

            /// <summary>
            /// Standard dispose pattern. After it runs, _dataset is null and members that use it
            /// throw.
            /// </summary>
            public virtual void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            public virtual void Dispose(bool disposing)
            {
                if (disposing)
                {
                    // The null check makes a second Dispose call a no-op.
                    if (_dataset != null)
                    {
                        _dataset.Dispose();
                        _dataset = null;
                    }
                }
            }            
            #endregion            

            #region common methods

            /// <summary>
            /// Performs a nested-loop inner join. A pair of rows is kept only when every predicate
            /// returns true, and with no predicates All is true, so 3 rows by 4 rows gives 12 rows.
            /// Each row of t1 is tested against all of t2.
            /// </summary>
            public DataTable JoinDataTables(DataTable t1, DataTable t2, params Func<DataRow, DataRow, bool>[] joinOn)
            {
                DataTableEx ret = new DataTableEx();

                foreach (DataColumn c in t1.Columns)
                {
                    // Output columns are the union by name, t1's first, and the first table's type
                    // wins for a shared name.
                    if (ret.Columns[c.ColumnName] == null)
                        ret.Columns.Add(c.ColumnName, c.DataType);
                }

                foreach (DataColumn c in t2.Columns)
                {
                    if (ret.Columns[c.ColumnName] == null)
                        ret.Columns.Add(c.ColumnName, c.DataType);
                }

                foreach (DataRow row1 in t1.Rows)
                {
                    foreach (DataRow row2 in t2.AsEnumerable().Where(row2 =>
                                         joinOn.All(join => join(row1, row2))))
                    {
                        DataRow row = ret.NewRow();
                        foreach (DataColumn c in t1.Columns)
                        {
                            row[c.ColumnName] = row1[c.ColumnName];
                        }

                        foreach (DataColumn c in t2.Columns)
                        {
                            // For a column name present in both tables, this overwrites the value
                            // taken from t1.
                            row[c.ColumnName] = row2[c.ColumnName];
                        }
                        ret.Rows.Add(row);
                    }
                }
                return ret;
            }

            public String DecodeColumnName(String colName)
            {
                // Reverses EncodeColumnName, turning escapes such as _x0020_ back into the
                // characters they stand for.
                return XmlConvert.DecodeName(colName);
            }

            public String EncodeColumnName(String colName)
            {
                // Escapes characters not allowed in XML names; for example, "Order Date" becomes
                // "Order_x0020_Date".
                return XmlConvert.EncodeName(colName);
            }

            #endregion
        #region SCHEMA

            /// <summary>
            /// Lists the three collection names that GetSchema(collectionName, args) answers.
            /// </summary>
            public virtual DataTable GetSchema()
            {
                var dt = new DataTableEx("Schema Collections") { Columns = { "Name" } };
                
                var row = dt.NewRow();
                row[0] = "DataSourceInformation";
                dt.Rows.Add(row);

                row = dt.NewRow();
                row[0] = "Tables";
                dt.Rows.Add(row);

                row = dt.NewRow();
                row[0] = "Columns";
                dt.Rows.Add(row);

                return dt;
            }

            public virtual DataTable GetSchema(String collectionName, string[] args)
            {
                // Names are matched case-insensitively. An unknown name falls through to an empty
                // table named after it.
                if (collectionName.Equals("DataSourceInformation", StringComparison.OrdinalIgnoreCase))
                {
                    return GetDataSourceInformation();
                }

                if (collectionName.Equals("Tables", StringComparison.OrdinalIgnoreCase))
                {
                    if (args != null && args.Length > 0)
                    {
                        // With an argument, this returns the stored table itself rather than a
                        // summary row, or null when no table has that exact name.
                        return TheDataSet.Tables[args[0]];
                    }
                    var dt = new DataTableEx("Tables");
                    dt.Columns.Add("Name");
                    dt.Columns.Add("Schema");
                    dt.Columns.Add("Count");
                    foreach (DataTable table in TheDataSet.Tables)
                    {
                        // Reports only the last dotted part as the name. Schema is filled only for
                        // DataTableEx tables.
                        var names = table.TableName.Split('.');
                        var name = names[names.Length - 1];
                        var tableEx = table as DataTableEx;
                        var row = dt.NewRow();
                        row[0] = name;
                        if (tableEx != null)
                        {
                            row[1] = tableEx.Schema;
                        }
                        dt.Rows.Add(row);
                    }
                    return dt;
                }

                if (collectionName.Equals("Columns", StringComparison.OrdinalIgnoreCase))
                {
                    var dt = new DataTableEx("Columns");
                    dt.Columns.Add("Name");
                    dt.Columns.Add("Caption");
                    dt.Columns.Add("DataType", typeof(Type));
                    dt.Columns.Add("AllowDBNull", typeof(bool));
                    dt.Columns.Add("Unique", typeof(bool));
                    dt.Columns.Add("AutoIncrement", typeof(bool));
                    dt.Columns.Add("Ordinal", typeof(int));

                    // Lists columns from every table with no table name beside them, so a column
                    // name shared by two tables appears twice.
                    foreach (DataTable table in TheDataSet.Tables)
                    {
                        foreach (DataColumn col in table.Columns)
                        {
                            var row = dt.NewRow();
                            dt.Rows.Add(row);
                            row[0] = col.ColumnName;
                            row[1] = col.Caption;
                            row[2] = col.DataType;
                            row[3] = col.AllowDBNull;
                            row[4] = col.Unique;
                            row[5] = col.AutoIncrement;
                            row[6] = col.Ordinal;
                        }
                    }
                    return dt;
                }

                return new DataTableEx(collectionName);
            }

            public virtual void InitSchema()
            {
            }

            /// <summary>
            /// Returns one row built from the current property values. DatabaseName is read from
            /// the dataset's name.
            /// </summary>
            public virtual DataTable GetDataSourceInformation()
            {
                var dt = new DataTableEx("DataSourceInformation")
                {
                    Columns = { "DataSource", "DataSourceProductName", "DataSourceProductVersion", "Database" }
                };

                var row = dt.NewRow();
                row[0] = DataSource;
                row[1] = DataSourceProductName;
                row[2] = DataSourceProductVersion;
                row[3] = DatabaseName;
                dt.Rows.Add(row);
               
                return dt;
            }


            /// <summary>
            /// Uses an exact-name lookup and returns 0 for a missing table instead of throwing.
            /// </summary>
            public virtual int GetRowCountAsLong(String tableName)
            {
                var table = TheDataSet.Tables[tableName];
                if (table == null)
                {
                    return 0;
                }
                return table.Rows.Count;
            }

            public virtual ParseSelectSql GetSelectParser()
            {
                // Hands out a new parser on each call, so no parse state is shared between
                // callers.
                return new ParseSelectSql();
            }

            #endregion

            #region DATAPAGING

            public virtual int ExecuteNonQuery(String cmd)
            {
                // The base client reports -1 because it runs no commands. Subclasses that execute
                // commands override it.
                return -1;
            }

            #endregion

            #region Rest based data sources

            readonly StreamHelper streamHelper = new StreamHelper();
            readonly HtmlToDataSetConverter htmlConverter = new HtmlToDataSetConverter();
            /// <summary>
            /// Sends the command as a form body. The command and security password are URL-encoded,
            /// while qType is only lowercased.
            /// </summary>
            public void WebExcuteCmd(DataTable result, string qType, string sqlCmd, string source, string SecurityPassword, 
                string Username, string Password)
            {
                sqlCmd = sqlCmd.Trim();

                var mime = "application/xml";
                var respFormat = "application/xml";
 
                var data = new StringBuilder();
                data.Append("cmd=" + HttpUtility.UrlEncode(sqlCmd) + "&");
                data.Append("secpwd=" + HttpUtility.UrlEncode(SecurityPassword) + "&");
                data.Append("ctype=" + qType.ToLowerInvariant() + "&");

                // The Username and Password arguments go to RestPost along with the body.
                using (WebResponse resp = GenericProxies.RestPost(source, mime, respFormat, Username, Password,
                                                                                      data.ToString()))
                {
                    // The whole response is buffered in memory and read as UTF-8 before it is
                    // converted into result.
                    using (var sr = new StreamReader(GetResponseStream(resp),
                                                                    Encoding.UTF8))
                    {
                        var outterString = sr.ReadToEnd();
                        htmlConverter.Convert(result, outterString);
                    }
                }
                // A single-column reply is treated as a failure when its column is named Error or
                // its first cell contains "error" in any case. The exception then carries that
                // cell's text.
                if (result.Columns.Count == 1 && result.Rows.Count > 0)
                {
                    var column = result.Columns[0];
                    var errMessage = result.Rows[0][0].ToString();
                    
                    if (column.ColumnName == "Error" || errMessage.IndexOf("Error", StringComparison.OrdinalIgnoreCase) != -1)
                        throw new Exception(errMessage);
                }
            }
            
            public virtual List<string> GetDatabaseList()
            {
                // The base client knows only its own dataset, so the list holds just DatabaseName.
                return new List<string> { DatabaseName };
            }

            public virtual DataTable ConvertToDataTable(Object obj)
            {
                // Returns null in the base. Subclasses that map objects to tables override it.
                return null;
            }
            /// <summary>
            /// Copies the full response into a MemoryStream and disposes the network stream. The
            /// position is reset to 0 so a reader starts at the first byte, and the caller owns the
            /// returned stream.
            /// </summary>
            public MemoryStream GetResponseStream(WebResponse response)
            {
                var target = new MemoryStream();
                using (var stream = response.GetResponseStream())
                {
                    streamHelper.CopyTo(stream, target);
                }
                target.Position = 0;
                return target;
            }
            #endregion
        }
    }
