/*
 * Serves a CSV file as a SQLite database by copying its rows into a temporary SQLite file, with
 * data editing turned off. Connect reads the whole CSV using the connection string's encoding,
 * header, delimiter and quote settings. It then opens SQLite on a new temp file and inserts the
 * rows into a table named after the loaded DataTable. LoadDatabaseList registers the CSV as the
 * current database and adds sibling .csv and .csv2 files as further entries. Disconnect runs the
 * base teardown and then deletes the temp file.
 */
using System;
using System.Text;
using System.IO;
using System.Data.SQLite;
using System.Data.Common;
using System.Data;
using Cymevio.Database.Objects;
using Cymevio.Database.Base;
using Cymevio.Database.Base.Definition;
using Cymevio.Database.Engine;
using Cymevio.Database.Provider.SQLite;
using Cymevio.Database.Provider.Util;
using Cymevio.Database.Engine.Csv;
using Cymevio.Database.Engine.TextEngine;

namespace Cymevio.Database.Provider.SQLite
{
    using File = System.IO.File;
    public class SQLiteToCsvProvider : SQLiteProvider
    {
        private string TempSqliteDb = "";
        private string databasePath = "";

        public SQLiteToCsvProvider()
        {
            this.SupportDataEdit = false;
        }

        public override void Connect(string connStr, bool forceOpen)
        {
            CsvConnectionStringBuilder builder = new CsvConnectionStringBuilder(connStr);
            builder.Source = GetFullDbFilePath(builder.Source);
            databasePath = builder.Source;
            CsvFileManager csvMgr = new CsvFileManager();
            DataTable table = csvMgr.ReadCsv(builder.Source, builder.Encoding, 1, Int32.MaxValue, builder.HasHeaders, builder.Delimiter, builder.Quote);
            // GetTempFileName creates an empty file, and FailIfMissing is false, so SQLite opens
            // that file as a new, empty database.
            this.TempSqliteDb = Path.GetTempFileName();
            SQLiteConnectionStringBuilder t_builder = new SQLiteConnectionStringBuilder();
            t_builder.DataSource = this.TempSqliteDb;
            t_builder.FailIfMissing = false;
            this.InternConnect(t_builder.ToString());

            this.CurrentDatabaseName = Path.GetFileName(databasePath);
            InsertData(table, table.TableName, null);
        }

        public override void LoadDatabaseList()
        {
            this.Host[DbObjectType.Database].Clear();
            if (databasePath.Length > 0)
            {
                this.CurrentDatabaseName = Path.GetFileName(databasePath);
            }
            else
            {
                this.CurrentDatabaseName = "main";
            }
            SQLiteDatabase db = new SQLiteDatabase(this, this.CurrentDatabaseName);
            db.IsSystemDatabase = true;
            db.DatabasePath = databasePath;
            // info stays null when no path is set, which is why the timestamps are read only under
            // the same length check.
            FileInfo info = databasePath.Length > 0 ? new FileInfo(databasePath) : null;
            if (databasePath.Length > 0)
            {
                db.CreationTime = info.CreationTime.ToString();
                db.UpdateTime = info.LastWriteTime.ToString();
            }
            this.Host[DbObjectType.Database].Add(db);
            this.CurrentDatabase = db;

            this.AttachDatabases();
        }

        public override void AttachDatabases()
        {
            // Scans the folder of the connected CSV for both extensions.
            foreach (string dbPath in SqlUtil.GetFiles(Path.GetDirectoryName(databasePath), ".csv|.csv2"))
            {
                string dbName = Path.GetFileName(dbPath);
                // The comparison uses only the file name and is case-sensitive. For example, when
                // connected to data.csv in a folder holding data.csv and other.csv2, only
                // other.csv2 is added.
                if (!dbName.Equals(this.CurrentDatabaseName))
                {
                    SQLiteDatabase db = new SQLiteDatabase(this, dbName);
                    this.Host[DbObjectType.Database].Add(db);
                    db.IsSystemDatabase = false;
                    db.DatabasePath = dbPath;
                }
            }
        }

        public override void Disconnect()
        {
            base.Disconnect();
            

            // Runs after the base disconnect. Any failure to delete, such as a locked or already
            // removed file, is ignored so that disconnecting still completes.
            try
            {
                File.Delete(this.TempSqliteDb);
            }
            catch (Exception)
            {
            }
        }
    }
}
