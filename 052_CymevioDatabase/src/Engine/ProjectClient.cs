/*
 * Treats a zip archive as a set of databases, where each database is a DataSet saved as XML under
 * the archive's Data/ folder. Open parses the connection string, stores the archive path and
 * database name, then calls InitSchema to load the matching entry into the inherited in-memory
 * DataSet. ChangeDatabase switches the name and reloads the same way. Save and AddDataTable write
 * tables back as XML entries with their schema, writing to the connection's Source rather than
 * FilePath. Each method opens the archive with UTF-8 entry names and disposes it before returning.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text;
using Ionic.Zip;
using Cymevio.Common.XmlClient;
using Cymevio.Database.Engine.Base;
using Cymevio.Database.Objects;
using Cymevio.Database.Objects.Connection;


// ReSharper disable once CheckNamespace
namespace Cymevio.Database.Engine
{
    using File = System.IO.File;
	internal class ProjectClient : BaseDataClient
	{
		private ZipDBConnectionInfo _connInfo;
		private string _currentDatabase = "";
		private string _currentDatabaseFileName = "";
		public string DataFolder = "Data/";
		public string Ext = ".xml";

		public override void Open(string connStr, string filePath)
		{
			FilePath = filePath;

			_connInfo = new ZipDBConnectionInfo();
			_connInfo.Init(connStr);

			DataSource = filePath;
			DataSourceProductName = "Project";
			DataSourceProductVersion = "1.0";
			// The name is kept in two forms: a Database of "Sales.xml" gives _currentDatabase
			// "Sales" and _currentDatabaseFileName "Sales.xml".
			_currentDatabase = Path.GetFileNameWithoutExtension(_connInfo.Database);
			_currentDatabaseFileName = _connInfo.Database;
			ExecuteInMemoryDb = true;
			ExecuteOnTheServer = false;
			TheDataSet.DataSetName = Path.GetFileNameWithoutExtension(_currentDatabase);
			InitSchema();
		}

		public override List<string> GetDatabaseList()
		{
			return base.GetDatabaseList(); 
		}

		public override void InitSchema()
		{
			// Rows and tables are cleared first because ReadXml merges into whatever the DataSet
			// already holds, which would mix in the previous database.
			TheDataSet.Clear();
			TheDataSet.Tables.Clear();
			var filepath = GetFullDbPath(_currentDatabase);
			using (var zip = new ZipFile(FilePath, Encoding.UTF8))
			{
				var entries = zip.SelectEntries("*" + Ext, DataFolder);
				foreach (var entry in entries)
				{
					// Only the entry named exactly Data/<name>.xml is loaded; if none matches, the
					// DataSet stays empty.
					if (entry.FileName != filepath)
						continue;
					var memoryStream = new MemoryStream();
					entry.Extract(memoryStream);
					memoryStream.Position = 0;
					TheDataSet.ReadXml(memoryStream);
					TheDataSet.DataSetName = _currentDatabase;
				}
			}
		}

		public void CreateDatabase(string dbName)
		{
			var filepath = GetFullDbPath(dbName);
			using (var zip = new ZipFile(FilePath, Encoding.UTF8))
			{
				// An existing database entry is left as it is, and nothing is written.
				if (zip.ContainsEntry(filepath))
					return;
				// Any failure while serializing or saving is caught and the method just returns,
				// so the caller gets no signal.
				try
				{
					var memoryStream = new MemoryStream();
					var ds = new DataSet(dbName);
					ds.WriteXml(memoryStream);
					memoryStream.Position = 0;
					zip.AddEntry(filepath, memoryStream);
					zip.Save(_connInfo.Source);
				}
				catch (Exception)
				{
					return;
				}
			}
		}

		private void CreateZipFile()
		{
			// Runs only when no file exists at Source: it writes a MetaInfo.txt entry and then an
			// empty "Default" database.
			if (File.Exists(_connInfo.Source))
				return;
			using (var zip = new ZipFile(_connInfo.Source, Encoding.UTF8))
			{
				zip.AddEntry("MetaInfo.txt", "Version=1.0");
				zip.Save(_connInfo.Source);
			}
			CreateDatabase("Default");
		}

		private DataTableEx InitStructure()
		{
			var table = new DataTableEx("Files");
			table.Columns.Add(new DataColumn("Name", typeof(string)));
			table.Columns.Add(new DataColumn("Directory", typeof(string)));
			table.Columns.Add(new DataColumn("FullPath", typeof(string)));
			table.Columns.Add(new DataColumn("Extension", typeof(string)));
			table.Columns.Add(new DataColumn("FileAttributes", typeof(string)));
			table.Columns.Add(new DataColumn("Content", typeof(byte[])));
			table.Columns.Add(new DataColumn("CreationTime", typeof(DateTime)));
			table.Columns.Add(new DataColumn("LastWriteTime", typeof(DateTime)));
			table.Columns.Add(new DataColumn("LastAccessTime", typeof(DateTime)));
			return table;
		}

		public override void ReadData()
		{
		}

		private string GetFullDbPath(string dbName)
		{
			// For example, "Sales" gives "Data/Sales.xml".
			return (DataFolder + dbName + Ext);
		}

		public override DataTable GetDataTable(string tableName, DataTableEx data)
		{
			// Re-reads the archive rather than using TheDataSet. It returns the named table from a
			// fresh DataSet, which is null if that table is absent, and returns data only when no
			// entry matches.
			using (var zip = new ZipFile(FilePath, Encoding.UTF8))
			{
				var entries = zip.SelectEntries("*" + Ext, DataFolder);
				foreach (var entry in entries)
				{
					if (entry.FileName != DataFolder + _currentDatabaseFileName)
						continue;
					var memoryStream = new MemoryStream();
					entry.Extract(memoryStream);
					memoryStream.Position = 0;
					var ds = new DataSet();
					ds.ReadXml(memoryStream);
					return ds.Tables[tableName];
				}
			}
			return data;
		}

		public override DataTable GetDataTable(string tableName, DataTableEx result, ParseSelectSql sqlobj, string sql)
		{
			// The parsed SQL is ignored: result is emptied and the whole in-memory table is
			// returned in its place.
			result.Clear();
			return TheDataSet.Tables[tableName];
		}

		public override int ExecuteNonQuery(string cmd)
		{
			return -1;
		}

		public override void SaveRows(string tableName, DbCommandBuilder cmdBuilder, DbTable dbTable, DataTable dataTable, DataRow[] rows)
		{
		}

		public override void Save()
		{
			using (var zip = new ZipFile(_connInfo.Source, Encoding.UTF8))
			{
				// UpdateEntry adds or replaces each entry. Every table gets its own file, and the
				// whole DataSet is also written to the database entry.
				foreach (DataTable t in TheDataSet.Tables)
				{
					var memoryStream = new MemoryStream();
					t.WriteXml(memoryStream, XmlWriteMode.WriteSchema);
					memoryStream.Position = 0;
					zip.UpdateEntry(GetEntryName(t.TableName), memoryStream);
				}
				var dbStream = new MemoryStream();
				TheDataSet.WriteXml(dbStream, XmlWriteMode.WriteSchema);
				dbStream.Position = 0;
				zip.UpdateEntry(GetFullDbPath(_currentDatabase), dbStream);
				zip.Save();
			}
		}

		public override void AddDataTable(DataTable table)
		{
			using (var zip = new ZipFile(_connInfo.Source, Encoding.UTF8))
			{
				// The zip entry is written before the table joins TheDataSet, so if saving throws,
				// the DataSet is left unchanged.
				var memoryStream = new MemoryStream();
				table.WriteXml(memoryStream, XmlWriteMode.WriteSchema);
				memoryStream.Position = 0;
				zip.AddEntry(GetEntryName(table.TableName), memoryStream);
				zip.Save();
			}
			TheDataSet.Tables.Add(table);
		}


		private string GetEntryName(string table)
		{
			// For example, database "Sales" and table "Orders" give "/Sales/Tables/Orders.xml".
			return ("/" + _currentDatabase + "/Tables/" + table + ".xml");
		}

		public override void ChangeDatabase(string dbName)
		{
			_currentDatabase = dbName;
			// Both name forms are set together: "Sales" gives "Sales.xml", and then the schema is
			// reloaded from the archive.
			_currentDatabaseFileName = dbName + Ext;
			InitSchema();
		}
	}
}
