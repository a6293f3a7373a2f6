/*
 * Carries the settings of one data export: target file or folder, output format, text encodings,
 * separator, encloser and null text, blob rendering, paging and what to export. It derives from
 * BaseSettings and is marked Serializable. The members marked XmlIgnore are the culture, the table
 * list and the DataTable or DataTree holding the data. They are left out of XML serialization, so
 * after a deserialize they hold their initializer or constructor values and must be set again
 * before an export.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Cymevio.Database.Provider;
using Cymevio.Common.Util;
using Cymevio.Database.Shared;
using Cymevio.Database.Shared.Export;
using Stimulsoft.Report;
using Stimulsoft.Report.Export;
using System.Globalization;
using System.Xml.Serialization;
using Cymevio.Database.Objects;
using Cymevio.Common.Framework.Data;
using Newtonsoft.Json;

namespace Cymevio.Database.Logic.Export
{
	[Serializable]
	public class DataExportOptions: BaseSettings
	{
		public int CurrentStart = 0;
        public int SliceCount { get; set; } = 1;
		public string FilePath{get;set;} = "";
        public BlobDataExportMode BlobExportMode { get; set; } = BlobDataExportMode.HexString;
        private bool openFileAfterExport = true;
        private int pagingCount = 5000;
        public DataExportType ExportType { get; set; } = DataExportType.PDF;
        [XmlIgnore]
		public CultureInfo ExportCultureInfo = System.Globalization.CultureInfo.InvariantCulture;
        public Encoding Encoding { get; set; } = Encoding.UTF8;
        public JsonSerializerSettings JsonSerSettings { get; set; }
            = new JsonSerializerSettings() { Formatting = Newtonsoft.Json.Formatting.Indented };
        /// <summary>
        /// Unlike the Encoding property above, whose Encoding.UTF8 default has a byte order mark
        /// preamble, this UTF8Encoding(false) has no byte order mark.
        /// </summary>
        public Encoding TextEncoding = new UTF8Encoding(false);
		public string Seperator{get;set;}=";";
		public string Encloser{get;set;}="";
		public string NullValue{get;set;}="";
		public string FolderPath{get;set;}="";

		public DataExportOptions()
		{			
			DataToExport=null;
			ExportMongoCompatible=false;
            ExportToSingleFile = false;
            ExportToDbFile = false;
        }

        public bool WriteSchema { get; set; } = false;
        public bool WriteSchemaIntoSeparateFile { get; set; } = false;
        public bool ExportToDbFile { get; set; } = false;
        public bool ExportToSingleFile { get; set; } = false;
        public bool WriteHeader { get; set; } = false;
		public bool ExportMongoCompatible{get;set;}=false;
		public bool MultipleExport{get;set;}=false;
		/// <summary>
		/// Starts as an empty list, but the Tables setter stores whatever it is given, including
		/// null.
		/// </summary>
		private List<DbObject> _Tables = new List<DbObject>();
		[XmlIgnore]
		public List<DbObject> Tables
		{
			get{return _Tables;}
			set{_Tables=value;}
		}

		[XmlIgnore]
		public DataTable DataToExport{get;set;}
		[XmlIgnore]
		public DataTree ObjectDataToExport{get;set;}
        public bool OpenFileAfterExport
        {
            get => openFileAfterExport;
            set => openFileAfterExport = value;
        }

        public int PagingCount
        {
            get => pagingCount;
            set => pagingCount = value;
        }
        public StiExportSettings DocExportSettings { get; set; }
    }
}
