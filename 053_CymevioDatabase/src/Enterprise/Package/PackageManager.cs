/*
 * Builds and reads zip-based data packages through an IonicZip compressor. CreatePackage prepares
 * a temporary zip, and AddFile moves files into it. AddTableName and AddSubTableName record which
 * tables the package holds, and AddMetaInfo writes that record as an XML entry named METAINFO.
 * OpenPackage extracts METAINFO and rebuilds the table-to-sub-table map from it. Temporary paths
 * are collected in fileList, and FinishPackage removes them.
 */
using Cymevio.Common.Framework.Compress;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Text;
using System.Xml;

namespace Cymevio.Database.Enterprise.Package
{
	public class PackageManager
	{
        private readonly ICompress compress;
        private string filePath;
        /// <summary>
        /// Temporary files created by this instance; DeleteTempFiles removes them.
        /// </summary>
        private readonly List<string> fileList = new List<string>();
        private readonly string metainfoFile = "METAINFO";
        private string tempFilePath;
        /// <summary>
        /// Maps each table name to its sub-table names in the order they were added; AddMetaInfo
        /// writes it into the manifest.
        /// </summary>
        private readonly Dictionary<string,List<string>> tableList = new Dictionary<string, List<string>>();

        public PackageManager()
        {
            compress = new IonicZip();
        }
        public void CreatePackage(string filePath, string encoding, string password)
        {
            try
            {
                // File.Delete does not throw when the file is missing, so a new path works as well
                // as an existing package.
                File.Delete(filePath);
                this.filePath = filePath;
                // The zip is created at a temporary path, which is registered for cleanup.
                tempFilePath = new Cymevio.Common.IO.TempFile().Path;
                fileList.Add(tempFilePath);
                compress.CreateZipFile(tempFilePath, password);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Builds the manifest by string concatenation; table and sub-table names are escaped
        /// before they go into the XML.
        /// </summary>
        public void AddMetaInfo(Provider.DatabaseProvider provider, string zipFile, string encoding)
        {
            MemoryStream stream = new MemoryStream();
            TextWriter tw = new StreamWriter(stream, Encoding.UTF8);
            // Version is fixed at 1, EngineVersion is the provider's host information, and
            // CreationTime is local time in the current culture's format.
            string xmlDocument = "<?xml version=\"1.0\"?>\n" +
                "<MetaInfo>\n" +
                "<Version>" + 1 + "</Version>\n" +
                "<DatabaseEngine>" + Cymevio.Database.Provider.EnumNames.FirstName(provider.ProviderType) + "</DatabaseEngine>\n" +
                "<EngineVersion>" + provider.GetHostInformation() + "</EngineVersion>\n" +
                "<CreationTime>" + DateTime.Now + "</CreationTime>\n" +
                "<Encoding>" + encoding + "</Encoding>\n";

            foreach (string key in tableList.Keys)
            {
                xmlDocument += string.Format("<Table Name=\"{0}\">\n", SecurityElement.Escape(key));
                foreach (string s in tableList[key])
                {
                    xmlDocument += string.Format("<SubTableName>{0}</SubTableName>\n", SecurityElement.Escape(s));
                }
                xmlDocument += "</Table>";
            }
            xmlDocument += "</MetaInfo>\n";
            tw.WriteLine(xmlDocument);
            tw.Flush();
            // Rewinds the stream so SaveFile reads the manifest from its first byte, not from the
            // end where the writing left it.
            stream.Seek(0, SeekOrigin.Begin);
            AddFile(zipFile, metainfoFile, stream);
            stream.Dispose();
        }
        public void AddTableName(string tableName)
        {
            // Dictionary.Add throws ArgumentException if the table has already been added.
            tableList.Add(tableName, new List<string>());
        }
        public void AddSubTableName(string tableName, string subName)
        {
            List<string> items = null;
            // Tables not seen yet are created here, so calling AddTableName first is not required.
            if (tableList.TryGetValue(tableName, out items))
            {
                items.Add(subName);
                tableList[tableName] = items;
            }
            else
            {
                items = new List<string>();
                items.Add(subName);
                tableList[tableName] = items;
            }
        }
        public void AddFile(string path, string name)
        {
            compress.AddFile(tempFilePath, path, name);
            // The source file is deleted once it is in the zip, so callers must not need it
            // afterwards.
            File.Delete(path);
        }
        public void AddDirectory(string zipFile, string dirPath, string pass)
        {
            compress.AddDirectoryToZip(zipFile, dirPath, true, pass);
        }
        public void AddFile(string zipFile, string fileName, Stream stream)
        {
            compress.SaveFile(zipFile, fileName, string.Empty, stream);
        }

        public void AddFile(string zipFile, string fileName, string content)
        {
            compress.SaveFile(zipFile, fileName, string.Empty, content);
        }

        public void ExractFile(string zipFilePath, string name, string targetPath, string password)
        {
            compress.ExractFile(zipFilePath, name, targetPath, password);
        }
        public Stream ExractFile(string zipFilePath, string name, string password)
        {
            return compress.ExractFile(zipFilePath, name, password);
        }
        public Dictionary<string, List<string>> OpenPackage(string zipFilePath, string password)
        {
            Dictionary<string, List<string>> subTables = new Dictionary<string, List<string>>();
            string tempPath = Path.GetTempPath();
            string metaFile;
            // The tick count in the name keeps repeated opens from reusing one temporary path.
            metaFile = Path.Combine(tempPath, metainfoFile + DateTime.Now.Ticks + ".xml");
            fileList.Add(metaFile);
            compress.ExractFile(zipFilePath, metainfoFile, metaFile, password);
            XmlDocument doc = new XmlDocument();
            // A null resolver stops the loader from fetching any external DTD or entity.
            doc.XmlResolver = null;
            doc.Load(metaFile);
            // ChildNodes[0] is the XML declaration, so index 1 is the MetaInfo root that
            // AddMetaInfo writes.
            XmlNodeList nl = doc.ChildNodes[1].ChildNodes;

            foreach (XmlNode xmlNode in nl)
            {
                // Header elements such as Version and DatabaseEngine are skipped; only Table
                // elements are read.
                if (xmlNode.Name != "Table")
                    continue;
                string tableName = xmlNode.Attributes["Name"].Value;
                List<string> subtable = new List<string>();
                foreach (var node in xmlNode.ChildNodes)
                {
                    string subtableName = ((XmlNode)node).InnerText;
                    subtable.Add(subtableName);
                }
                // A table name that appears twice in the manifest makes Add throw
                // ArgumentException.
                subTables.Add(tableName, subtable);
            }
            return subTables;
        }
        
        public string GetMetaFile()
        {
            return "";
        }
        
        public void FinishPackage()
        {
           try
           {
           }
            finally
            {
                // The try block is empty, so finishing a package only removes the temporary files.
                DeleteTempFiles();
            }
        }

        public void DeleteTempFiles()
        {
            try
            {
                // The first failed deletion ends the loop and is ignored, and the paths after it
                // stay on disk.
                foreach (string path in fileList)
                {
                    File.Delete(path);
                }
            }
            catch (Exception )
            {
                ;
            }
        }
    }
}
