/*
 * Builds and reads backup packages through an ICompress implementation, here IonicZip.
 * CreatePackage makes a password-protected archive at a temporary path, and the AddFile overloads
 * that take file paths write into it. Table and sub-table names collected with AddTableName and
 * AddSubTableName are written by AddMetaInfo as an XML entry, which OpenPackage reads back into a
 * dictionary of table names to sub-table names. Temporary paths collect in fileList and are
 * removed by FinishPackage or DeleteTempFiles.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using Ionic.Zip;
using Cymevio.Common.Framework.Compress;
using Cymevio.Common.IO;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Util;
using Cymevio.Database.Shared;

namespace Cymevio.Database.Backup
{
    public class ZipManager
    {
        private readonly ICompress compress;
        private string filePath;
        /// <summary>
        /// The archive created by CreatePackage; the file-path AddFile overloads write here, so
        /// CreatePackage must run before them.
        /// </summary>
        private string tempFilePath;
        /// <summary>
        /// Temporary files for DeleteTempFiles to remove, including the package and extracted
        /// metadata files.
        /// </summary>
        private readonly List<string> fileList = new List<string>();
        /// <summary>
        /// Entry name of the metadata XML, written by AddMetaInfo and read by OpenPackage.
        /// </summary>
        private readonly string metainfoFile = "METAINFO";
        /// <summary>
        /// Maps each table name to its sub-table names until AddMetaInfo writes them out.
        /// </summary>
        private readonly Dictionary<string, List<string>> tableList = new Dictionary<string, List<string>>();

        public ZipManager()
        {
            this.compress = new IonicZip();
        }

        public void CreatePackage(string filePath, string encoding, string password)
        {
            try
            {
                // Removes any old file at the destination; File.Delete does nothing when the file
                // is absent.
                File.Delete(filePath);
                this.filePath = filePath;
                this.tempFilePath = new TempFile().Path;
                // Registered for cleanup so FinishPackage deletes the temporary package.
                this.fileList.Add(this.tempFilePath);
                this.compress.CreateZipFile(this.tempFilePath, password);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void AddMetaInfo(DatabaseProvider provider, string zipFile, string encoding)
        {
            // Table and sub-table names are escaped before they are inserted, so OpenPackage can
            // load the entry whatever characters they hold.
            var ms = new MemoryStream();
            TextWriter tw = new StreamWriter(ms, System.Text.Encoding.UTF8);

            // CreationTime uses DateTime.Now formatted with the current culture.
            string infoStr = "<?xml version=\"1.0\"?>\n" +
                                     "<MetaInfo>\n" +
                                     "<Version>1</Version>\n" +
                                     "<DatabaseEngine>" + provider.ProviderType.ToString() + "</DatabaseEngine>\n" +
                                     "<EngineVersion>" + provider.GetHostInformation() + "</EngineVersion>\n" +
                                     "<CreationTime>" + DateTime.Now.ToString() + "</CreationTime>\n" +
                                     "<Encoding>" + encoding + "</Encoding>\n";

            foreach (var key in this.tableList.Keys)
            {
                // SecurityElement.Escape turns & < > " and ' into entities, e.g. a table named A&B
                // is written as A&amp;B.
                infoStr += string.Format("<Table Name=\"{0}\">\n", SecurityElement.Escape(key));
                foreach (var name in this.tableList[key])
                {
                    infoStr += string.Format("<SubTableName>{0}</SubTableName>\n", SecurityElement.Escape(name));
                }
                infoStr += "</Table>";
            }

            infoStr += "</MetaInfo>\n";


            tw.WriteLine(infoStr);
            tw.Flush();

            // Rewinds past the written XML so the compressor reads the entry from its first byte.
            ms.Seek(0, SeekOrigin.Begin);

            // Stored at the root of the zipFile argument through the stream overload.
            AddFile(zipFile, this.metainfoFile, ms);
            ms.Dispose();
        }

        public void AddTableName(string tableName)
        {
            // Dictionary.Add throws ArgumentException if the same table name is added twice.
            this.tableList.Add(tableName, new List<string>());
        }

        /// <summary>
        /// Creates the table's list when the table was not added yet, so sub-tables can be recorded
        /// without a prior AddTableName.
        /// </summary>
        public void AddSubTableName(string tableName, string subName)
        {
            List<string> subList = null;
            if (this.tableList.TryGetValue(tableName, out subList))
            {
                subList.Add(subName);
                this.tableList[tableName] = subList;
            }
            else
            {
                subList = new List<string>();
                subList.Add(subName);
                this.tableList[tableName] = subList;
            }
        }

        /// <summary>
        /// Adds the file at path to the temporary package under name, then deletes the source file.
        /// </summary>
        public void AddFile(string path, string name)
        {
            this.compress.AddFile(this.tempFilePath, path, name);
            File.Delete(path);
        }


        /// <summary>
        /// Like the two-argument overload but keeps the source file; the entry always goes into the
        /// temporary package.
        /// </summary>
        public void AddFile(string zipFIle, string filePath, string name)
        {
            this.compress.AddFile(this.tempFilePath, filePath, name);
        }

        public void AddDirectory(string zipFile, string dirPath, string pass)
        {
            this.compress.AddDirectoryToZip(zipFile, dirPath, true, pass);
        }

        /// <summary>
        /// Writes the stream as an entry named fileName at the root of zipFile, with no directory
        /// part.
        /// </summary>
        public void AddFile(string zipFile, string fileName, Stream fs)
        {
            this.compress.SaveFile(zipFile, fileName, string.Empty, fs);
        }

        public void ExractFile(string zipFilePath, string name, string targetPath, string password)
        {
            this.compress.ExractFile(zipFilePath, name, targetPath, password);
        }

        public Stream ExractFile(string zipFilePath, string name, string password)
        {
            return this.compress.ExractFile(zipFilePath, name, password);
        }

        public Dictionary<string, List<string>> OpenPackage(string zipFilePath, string password)
        {
            var table = new Dictionary<string, List<string>>();
            string tempPath = Path.GetTempPath();
            // A tick-based name avoids clashing with earlier extracts, and the file is registered
            // for cleanup.
            string tempFile = Path.Combine(tempPath, metainfoFile + DateTime.Now.Ticks + ".xml");
            this.fileList.Add(tempFile);
            this.compress.ExractFile(zipFilePath, metainfoFile, tempFile, password);

            var xmlDoc = new System.Xml.XmlDocument();
            xmlDoc.Load(tempFile);
            // ChildNodes[1] is the MetaInfo root because index 0 is the XML declaration
            // AddMetaInfo writes; for a package with one table "T" holding "S1", this yields {
            // "T": ["S1"] }.
            foreach (System.Xml.XmlNode node in xmlDoc.ChildNodes[1].ChildNodes)
            {
                if (node.Name == "Table")
                {
                    // XmlDocument unescapes attribute values, so A&amp;B reads back as A&B.
                    var tableName = node.Attributes["Name"].Value;
                    var subList = new List<string>();

                    // Every child of a Table element counts as a sub-table name; AddMetaInfo
                    // writes only SubTableName elements there.
                    foreach (System.Xml.XmlNode subNode in node.ChildNodes)
                    {
                        var subTableName = subNode.InnerText;

                        subList.Add(subTableName);
                    }
                    // A repeated table name makes Dictionary.Add throw ArgumentException.
                    table.Add(tableName, subList);
                }
            }

            return table;
        }

        public string GetMetaFile()
        {
            return "";
        }

        /// <summary>
        /// Only removes temporary files; the package itself is left as built.
        /// </summary>
        public void FinishPackage()
        {
            try
            {
            }
            finally
            {
                DeleteTempFiles();
            }
        }

        /// <summary>
        /// File.Delete ignores missing files; any other failure ends the loop silently and leaves
        /// the remaining files. fileList is not cleared, so a later call tries the same paths
        /// again.
        /// </summary>
        public void DeleteTempFiles()
        {
            try
            {
                foreach (string file in this.fileList)
                {
                    File.Delete(file);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
