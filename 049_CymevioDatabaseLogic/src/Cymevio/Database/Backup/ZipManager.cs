/*
 * Builds and reads zip packages through an ICompress, here an IonicZip. CreatePackage opens a new
 * package at a temp path kept in tempFilePath, so the file-adding overloads that use that field
 * need CreatePackage to run first. AddTableName and AddSubTableName fill tableList. AddMetaInfo
 * writes that list as a METAINFO XML entry, and OpenPackage reads it back into the same
 * table-to-subtable map. DeleteTempFiles, which FinishPackage calls, removes the temp paths
 * gathered in fileList, including the package itself and extracted METAINFO copies.
 */
#region

using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Text;
using System.Xml;
using Cymevio.Common.IO;
using Cymevio.Database.Provider;
using Cymevio.Common.Framework.Compress;

#endregion

namespace Cymevio.Database.Backup
{
    /// <summary>
    /// Zip Manager
    /// </summary>
    public class ZipManager
    {
        private readonly ICompress compress;
        private string filePath;
        private string tempFilePath;
        private readonly List<string> fileList = new List<string>();
        /// <summary>
        /// Entry name of the table list inside a package; AddMetaInfo writes it and OpenPackage
        /// extracts it, so both depend on the same name.
        /// </summary>
        private readonly string metainfoFile = "METAINFO";
        /// <summary>
        /// Maps each table name to its subtable names in the order they were added; only
        /// AddMetaInfo reads it.
        /// </summary>
        private readonly Dictionary<string, List<string>> tableList = new Dictionary<string, List<string>>();

        /// <summary>
        /// Constructor
        /// </summary>
        public ZipManager()
        {
            compress = new IonicZip();
        }

        /// <summary>
        /// Create backup package
        /// </summary>
        /// <param name="filePath"></param>
        public void CreatePackage(string filePath, string encoding, string password)
        {
            try
            {
                File.Delete(filePath);
                this.filePath = filePath;
                tempFilePath = new TempFile().Path;
                // Registering the temp package in fileList means DeleteTempFiles later removes it
                // along with the other temp files.
                fileList.Add(tempFilePath);
                compress.CreateZipFile(tempFilePath, password);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Add MetaInfo
        /// </summary>
        /// <param name="zipFile"></param>
        /// <param name="provider"></param>
        /// <param name="encoding"></param>
        public void AddMetaInfo(DatabaseProvider provider, string zipFile, string encoding)
        {
            MemoryStream stream = new MemoryStream();

            TextWriter writer = new StreamWriter(stream, Encoding.UTF8);

            // The XML is built by concatenation, so table names are escaped before they are inserted.
            string content = "<?xml version=\"1.0\"?>\n<MetaInfo>\n<Version>" + 1 +
                             "</Version>\n<DatabaseEngine>" + provider.ProviderType.FirstName() + "</DatabaseEngine>\n<EngineVersion>" +
                             provider.GetHostInformation() + "</EngineVersion>\n<CreationTime>" + DateTime.Now +
                             "</CreationTime>\n<Encoding>" + encoding + "</Encoding>\n";

            // Each table becomes a Table element with one SubTableName child per subtable; for
            // example table Orders with subtable Orders_1 gives a Table element named Orders
            // holding one SubTableName element whose text is Orders_1.
            foreach (string table in tableList.Keys)
            {
                content += string.Format("<Table Name=\"{0}\">\n", SecurityElement.Escape(table));
                List<string> subTable = tableList[table];
                foreach (string subName in subTable)
                {
                    content += string.Format("<SubTableName>{0}</SubTableName>\n", SecurityElement.Escape(subName));
                }

                content += ("</Table>");
            }

            content += "</MetaInfo>\n";

            // Flush moves the buffered text into the stream and Seek rewinds it, so SaveFile reads
            // the whole document from the start; the writer stays open because disposing a
            // StreamWriter would close the stream before AddFile runs.
            writer.WriteLine(content);
            writer.Flush();
            stream.Seek(0, SeekOrigin.Begin);

            this.AddFile(zipFile, metainfoFile, stream);

            stream.Dispose();
        }

        public void AddTableName(string tableName)
        {
            // Dictionary.Add throws ArgumentException when the table name is already present, so
            // each table must be added once.
            tableList.Add(tableName, new List<string>());
        }

        public void AddSubTableName(string tableName, string subName)
        {
            List<string> subTable = null;
            // An unknown table is created on the fly, so subtables can be added without an earlier
            // AddTableName call.
            if (tableList.TryGetValue(tableName, out subTable))
            {
                subTable.Add(subName);
                tableList[tableName] = subTable;
            }
            else
            {
                subTable = new List<string>();
                subTable.Add(subName);
                tableList[tableName] = subTable;
            }
        }


        /// <summary>
        /// Add file to package
        /// </summary>
        /// <param name="path"></param>
        /// <param name="name"></param>
        public void AddFile(string path, string name)
        {
            // The source file is deleted right after it is packed, so callers must pass a file
            // they no longer need.
            compress.AddFile(tempFilePath, path, name);
            File.Delete(path);
        }

        public void AddFile(string zipFIle, string filePath, string name)
        {
            compress.AddFile(tempFilePath, filePath, name);
        }

        public void AddDirectory(string zipFile, string dirPath, string pass)
        {
            compress.AddDirectoryToZip(zipFile, dirPath, true, pass);
        }

        /// <summary>
        /// Add file to package
        /// </summary>
        /// <param name="path"></param>
        /// <param name="name"></param>
        public void AddFile(string zipFile, string fileName, Stream fs)
        {
            // The caller keeps ownership of the stream and must set its position to where the
            // entry's bytes begin, as AddMetaInfo does with Seek.
            compress.SaveFile(zipFile, fileName, string.Empty, fs);
        }

        /// <summary>
        /// Extrac a file from zip package
        /// </summary>
        /// <param name="zipFilePath"></param>
        /// <param name="name"></param>
        /// <param name="targetPath"></param>
        public void ExractFile(string zipFilePath, string name, string targetPath, string password)
        {
            compress.ExractFile(zipFilePath, name, targetPath, password);
        }

        /// <summary>
        /// Extrac a file from zip package
        /// </summary>
        /// <param name="zipFilePath"></param>
        /// <param name="name"></param>
        /// <param name="targetPath"></param>
        public Stream ExractFile(string zipFilePath, string name, string password)
        {
            return compress.ExractFile(zipFilePath, name, password);
        }

        /// <summary>
        /// Open asql package
        /// </summary>
        /// <param name="filePath"></param>
        public Dictionary<string, List<string>> OpenPackage(string zipFilePath, string password)
        {
            Dictionary<string, List<string>> result = new Dictionary<string, List<string>>();
            // The tick count in the name keeps separate extractions apart, and the path goes into
            // fileList so DeleteTempFiles removes it later.
            var tmpPath = Path.Combine(Path.GetTempPath(), metainfoFile + DateTime.Now.Ticks + ".xml");
            fileList.Add(tmpPath);
            compress.ExractFile(zipFilePath, metainfoFile, tmpPath, password);
            XmlDocument doc = new XmlDocument();
            // With no resolver, Load does not fetch external DTDs or entities named in the
            // document.
            doc.XmlResolver = null;
            doc.Load(tmpPath);

            // Index 0 is the XML declaration that AddMetaInfo writes first, so index 1 is the
            // MetaInfo root element.
            XmlNode root = doc.ChildNodes[1];

            foreach (XmlNode node in root.ChildNodes)
            {
                if (node.Name == "Table")
                {
                    string tableName = node.Attributes["Name"].Value;
                    var subTables = new List<string>();

                    // Every child of a Table element counts as a subtable, its InnerText being the
                    // name; a repeated table name makes result.Add throw.
                    foreach (XmlNode subTable in node.ChildNodes)
                    {
                        string subName = subTable.InnerText;
                        subTables.Add(subName);
                    }
                    result.Add(tableName, subTables);
                }
            }
            return result;
        }

        /// <summary>
        /// Get Meta info file
        /// </summary>
        /// <returns></returns>
        public String GetMetaFile()
        {
            return "";
        }

        /// <summary>
        /// Package is finished
        /// </summary>
        public void FinishPackage()
        {
            try
            {
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                DeleteTempFiles();
            }
        }

        public void DeleteTempFiles()
        {
            try
            {
                // The first File.Delete that throws ends the loop quietly, leaving later paths in
                // place; the list is not cleared, so another call tries every path again.
                foreach (string file in fileList)
                    File.Delete(file);
            }
            catch (Exception)
            {
            }
        }
    }
}
