/*
 * Reads and writes a chart file kept as a zip archive. The archive holds an XML-serialized
 * ChartDataContainer under the ChartDataName entry and a chart definition under the ChartDefName
 * entry. OpenFile reads an archive and deserializes its data entry into ChartContainer. NewFile
 * instead seeds the empty archive with one new chart. SaveFile re-serializes ChartContainer into
 * the archive, and GetFile writes the archive out to a memory stream. The zip field is shared
 * state that OpenFile, GetTableName(Stream) and GetFile each replace, so ChartDefinition always
 * reads from the archive loaded last.
 */
using System;
using System.IO;
using Ionic.Zip;
using Cymevio.Common.Serialization;
using Cymevio.Charting.Core.Data;
using Ionic;
using System.Security;

namespace Cymevio.Charting.Core	
{
	public class ChartFileManager
	{
        private Stream chartDataAsStream = new MemoryStream();
        private string chartDataFile = string.Empty;
        /// <summary>
        /// Entry names used as keys inside the archive; changing them after a file is open changes
        /// which entry later reads look up.
        /// </summary>
        public string ChartDataName = "ChartData";

        private string chartDefinitionFile = string.Empty;
        private Stream chartDefintionAsStream = new MemoryStream();
        public string ChartDefName = "ChartDefinition";

        public string ChartName = string.Empty;

        /// <summary>
        /// Starts as an empty archive with UTF-8 entry names, so NewFile can add entries without
        /// any file being opened.
        /// </summary>
        ZipFile zip = new ZipFile(System.Text.Encoding.UTF8);

        public ChartFileManager()
        {
            ChartContainer = new ChartDataContainer();
        }

        public ChartDataContainer ChartContainer { get; set; }

        public string ChartDefinitionFile
        {
            get { return chartDefinitionFile; }
            set { chartDefinitionFile = value; }
        }

        public string ChartDataFile
        {
            get { return chartDataFile; }
            set { chartDataFile = value; }
        }

        public Stream ChartDataAsStream
        {
            get { return chartDataAsStream; }
            set { chartDataAsStream = value; }
        }

        /// <summary>
        /// Deserializes a container from the given string and returns the table name of its first
        /// chart. Throws when the container holds no charts.
        /// </summary>
        public string GetTableName(string chartFile)
        {
            ChartDataContainer cdc = SerializationUtility.DeserializeXml<ChartDataContainer>(chartFile);
            ChartData cdata = cdc.Charts[0];
            return cdata.TableName;
        }

        /// <summary>
        /// Replaces the manager's archive with the one read from chartStream. It rewinds
        /// chartStream afterwards so the caller can hand the same stream on, for example to
        /// OpenFile.
        /// </summary>
        public string GetTableName(Stream chartStream)
        {
            zip = Ionic.Zip.ZipFile.Read(chartStream);
            Stream chartDataStream = ExtractFileAsStream(zip, string.Empty, this.ChartDataName);
            ChartDataContainer cdc = SerializationUtility.DeserializeXml<ChartDataContainer>(chartDataStream);
            ChartData cdata = cdc.Charts[0];
            chartStream.Seek(0, SeekOrigin.Begin);
            return cdata.TableName;
        }

        /// <summary>
        /// The file is opened for read and write and the stream is passed to OpenFile, which keeps
        /// reading from it; it is not closed here.
        /// </summary>
        public void OpenFile(string file)
        {
            FileStream fs = new FileStream(file, FileMode.Open, FileAccess.ReadWrite);
            OpenFile(fs);
        }

        /// <summary>
        /// Each get extracts a fresh stream positioned at the start. The setter adds the entry or
        /// replaces an existing one.
        /// </summary>
        public Stream ChartDefinition
        {
            get { return ExtractFileAsStream(zip, string.Empty, ChartDefName); }
            set 
            {
                zip.UpdateEntry(ChartDefName, value); 
            }
        }

        public void SaveDefinition(Stream value)
        {
            zip.UpdateEntry(ChartDefName, value);
        }

        /// <summary>
        /// The archive must contain a ChartDataName entry, otherwise ExtractFileAsStream throws
        /// before ChartContainer is replaced.
        /// </summary>
        public void OpenFile(Stream stream)
        {
            zip = Ionic.Zip.ZipFile.Read(stream);
            ChartDataAsStream = ExtractFileAsStream(zip, string.Empty, ChartDataName);
            ChartContainer = SerializationUtility.DeserializeXml<ChartDataContainer>(ChartDataAsStream);
        }

        /// <summary>
        /// Uses AddEntry rather than UpdateEntry, so it expects an archive that does not yet hold
        /// these entries, such as the empty one created with the manager.
        /// </summary>
        public void NewFile()
        {
            ChartContainer = new ChartDataContainer();
            // Passing true gives the first chart a new Guid instead of Guid.Empty.
            ChartContainer.Charts.Add(new ChartData(true));
            Stream stream = SerializationUtility.SerializeXml<ChartDataContainer>(ChartContainer);
            zip.AddEntry(ChartDataName, stream);
            zip.AddEntry("MetaInfo.txt", "Version=1.0");
        }

        /// <summary>
        /// Must run before GetFile for edits to ChartContainer to reach the saved archive.
        /// </summary>
        public void SaveFile()
        {
            ChartDataAsStream = SerializationUtility.SerializeXml<ChartDataContainer>(ChartContainer);
            zip.UpdateEntry(ChartDataName, ChartDataAsStream);
        }

        /// <summary>
        /// After saving, the archive is re-read from the saved bytes so later reads see the written
        /// state. The stream is then rewound a second time so the caller receives it at position 0.
        /// </summary>
        public Stream GetFile()
        {
            MemoryStream ms = new MemoryStream();
            zip.Save(ms);
            ms.Seek(0, SeekOrigin.Begin);

            zip = Ionic.Zip.ZipFile.Read(ms);
            ms.Seek(0, SeekOrigin.Begin);

            return ms;
        }

        /// <summary>
        /// A non-empty folder is joined with a slash, so folder "data" and fileName "ChartData"
        /// look up "data/ChartData"; an empty folder looks up the name at the archive root. Throws
        /// when no entry has that name.
        /// </summary>
        private Stream ExtractFileAsStream(ZipFile zip, string folder, string fileName)
        {
            string name = string.Empty;
            string rfile = fileName;
            if (folder.Length > 0)
                rfile = folder + "/" + fileName;

            MemoryStream ms = new MemoryStream();
            ZipEntry entry = zip[rfile];
            if (entry == null)
                throw new Exception(string.Format("The file '{0}' doesn't exists.", fileName));

            entry.Extract(ms);
            ms.Seek(0, SeekOrigin.Begin);
            ms.Position = 0;
            return ms;
        }

        /// <summary>
        /// Always writes the first entry; the second is written only when subFileName is non-empty.
        /// </summary>
        private void SaveFile(string fileName, Stream fileFullPath, string subFileName, Stream subFilePath)
        {
            zip.UpdateEntry(fileName, fileFullPath);

            if (subFileName.Length > 0)
            {
                zip.UpdateEntry(subFileName, subFilePath);
            }

        }

	}
	
}
