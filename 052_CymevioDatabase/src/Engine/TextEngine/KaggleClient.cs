/*
 * Presents remote competition data files as tables in an in-memory DataSet. Open parses the
 * connection string and reads a username and key from kaggle.json in the working directory. It
 * then sets a Basic authorization header on the shared HttpClient and calls ReadData. ReadData
 * finds local files with the source's extension and calls LoadData for each one. LoadData
 * downloads the file of the same name into the temp folder and parses it as CSV into a table.
 * InitSchema instead lists the remote files and adds an empty table for each, so Open must run
 * first because every request relies on connInfo and the header.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;

using Newtonsoft.Json;

using Cymevio.Database.Objects;

using Console = System.Console;

namespace Cymevio.Database.Engine.TextEngine
{
    using File = System.IO.File;
	class KaggleClient : Base.BaseDataClient
	{
		#region Kaggle part

		/// <summary>
		/// Set in Open; its Source is the URL prefix of every request.
		/// </summary>
		private Objects.Connection.KaggleConnectionInfo connInfo;

		const string CompetitionName = "womens-machine-learning-competition-2018";

		#endregion Kaggle part

		/// <summary>
		/// Extension of the connection source, for example ".csv"; used to match local files and to
		/// name downloaded copies.
		/// </summary>
		public string ext = string.Empty;
		/// <summary>
		/// When empty, ReadData searches the current directory and LoadData looks for bare relative
		/// file names.
		/// </summary>
		public string folderPath = string.Empty;
		/// <summary>
		/// Shared by all requests, so the authorization header set once in Open applies to each
		/// later call.
		/// </summary>
		private HttpClient _client = new HttpClient();
		private Csv.CsvFileManager _csvFileManager = new Csv.CsvFileManager();

		public override DataTable GetDataTable(string tableName, DataTableEx result)
		{
			// The base lookup comes first; LoadData runs only on a miss and returns null when no
			// matching local file exists.
			DataTable ret1 = base.GetDataTable(tableName, result);
			if (ret1 == null)
			{
				return LoadData(tableName);
			}
			else
			{
				return ret1;
			}
		}
		#region BaseClass part

		public override void Open(string connectionString)
		{
			connInfo = new Objects.Connection.KaggleConnectionInfo();
			connInfo.Init(connectionString);
			DataSource = connInfo.Source;
			DataSourceProductName = "Csv(Text)";
			DataSourceProductName = "2.0";
			ExecuteInMemoryDb = true;
			ExecuteOnTheServer = false;
			string dbName = connInfo.Database;
			Console.WriteLine("Kaggle Api C# example.");

			//load auth information from json file downloaded from Kaggle website
			var apiKey = new { username = string.Empty, key = string.Empty };
			Console.WriteLine("Loading api auth information ...");
			using (StreamReader r = new StreamReader("kaggle.json"))
			{
				// The anonymous object only gives the shape, so the JSON is read into typed
				// username and key properties.
				apiKey = JsonConvert.DeserializeAnonymousType(r.ReadToEnd(), apiKey);
			}
			Console.WriteLine($"username: {apiKey.username}, password: ***", apiKey);

			//encode username and password
			string encoding = Convert.ToBase64String(Encoding.ASCII.GetBytes(string.Format($"{apiKey.username}:{apiKey.key}", apiKey)));

            // default header auth key for get requests
            // just add header only (additionally, only once)
            _client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", encoding);
			// DatabaseName also forms the last segment of the file-list URL in InitSchema.
			DatabaseName = connInfo.Database;
			DataSource = folderPath;
			ext = Path.GetExtension(connInfo.Source);
			TheDataSet.DataSetName = connInfo.Database;
			// Runs after the header is set because each table load downloads its data.
			ReadData();
		}

		public override void InitSchema()
		{
			//get json result
			string resultAsJson = _client.GetStringAsync(connInfo.Source + "competitions/data/list/" + DatabaseName).Result;
			List<string> names = new List<string>();

			//convert json result to anonymous array
			dynamic collections = JsonConvert.DeserializeObject<dynamic[]>(resultAsJson);
			// Each JSON item becomes an empty table named by its name property, with the raw item
			// kept in Tag; a repeated name makes Tables.Add throw.
			foreach (var col in collections)
			{
				Console.WriteLine($"{col.name}", col);
				names.Add(col.name.ToString());
				DataTableEx tb = new DataTableEx(col.name.ToString());
				tb.Tag = col;
				TheDataSet.Tables.Add(tb);
			}

		}

		public override void ReadData()
		{
			// For example, with folderPath empty and ext ".csv", ./train.csv yields the table name
			// "train".
			string[] allfiles = Directory.GetFiles(string.IsNullOrEmpty(folderPath) ? "." : folderPath, "*" + ext);
			foreach (var onedir in allfiles)
			{
				string fname = Path.GetFileNameWithoutExtension(onedir);
				DataTable dt = LoadData(fname);
				// LoadData already registers the tables it creates, so this adds only tables not
				// yet in any DataSet.
				if (dt != null)
					if ((dt.DataSet == null))
						TheDataSet.Tables.Add(dt);
			}
		}

		private DataTable LoadData(string tableName)
		{
			// The local file only gates loading; its contents are never read.
			string filename = Path.Combine(folderPath, tableName + ext);
			if (!File.Exists(filename))
			{
				return null;
			}
			DataTable result = null;
			// Reuses a table of the same name, or creates and registers a new one.
			result = TheDataSet.Tables[tableName];
			if ((result == null))
			{
				result = new DataTableEx(tableName);
				TheDataSet.Tables.Add(result);
			}
			result.BeginLoadData();

			// Clearing columns and rows lets ReadCsv rebuild the schema from the downloaded data.
			result.Columns.Clear();
			result.Rows.Clear();

			try
			{
				// FileMode.Create overwrites the temp copy on every load of the same table.
				var path = Path.Combine(Path.GetTempPath(), tableName + ext);

				// download file
				using (var stream = _client.GetStreamAsync(connInfo.Source + "competitions/data/download/" + tableName).Result)
				using (var fileStream = new FileStream(path, FileMode.Create))
				{
					stream.CopyTo(fileStream);
				}

				// Parses the downloaded temp copy, not the local file, into the table.
				_csvFileManager.ReadCsv(result, path, "utf-8", -1, -1, true, '\'', '"');
			}
			catch (Exception ex)
			{
				throw ex;
			}
			result.EndLoadData();
			return result;
		}

		/// <summary>
		/// Empty, so table edits are not written anywhere.
		/// </summary>
		public override void Save()
		{

		}

		#endregion BaseClass part

		private void csv_ParseError(object sender, Csv.ParseErrorEventArgs e)
		{
			throw e.Error;
		}
	}
}
