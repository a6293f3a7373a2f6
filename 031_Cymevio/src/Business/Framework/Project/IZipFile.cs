/*
 * Declares a zip archive contract built on DotNetZip's ZipEntry, delegate and self-extractor
 * types. Entries are added or updated from directories, files, strings, byte arrays, streams or
 * callbacks. The archive is then written to a stream, to a named file, by a parameterless Save, or
 * as a self-extracting executable.
 */
using Ionic.Zip;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Cymevio.Business.Framework.Project
{
    public interface IZipFile
    {
        ICollection<ZipEntry> Entries
        {
            get;
        }
        void ContainsEntry(string filePath);
        ZipEntry AddDirectory(string directoryName);
        ZipEntry AddDirectory(string directoryName, string directoryPathInArchive);
        ZipEntry AddDirectoryByName(string directoryNameInArchive);
        ZipEntry AddEntry(string entryName, string content, Encoding encoding);
        ZipEntry AddEntry(string entryName, Stream stream);
        /// <summary>
        /// The WriteDelegate receives the entry name and the output stream when the archive is
        /// written, so the content need not be held in memory beforehand.
        /// </summary>
        ZipEntry AddEntry(string entryName, WriteDelegate writer);
        /// <summary>
        /// The opener supplies a stream for the entry at save time, and the closer gets that stream
        /// back afterward to dispose of it.
        /// </summary>
        ZipEntry AddEntry(string entryName, OpenDelegate opener, CloseDelegate closer);
        ZipEntry AddEntry(string entryName, byte[] byteContent);
        ZipEntry AddEntry(string entryName, string content);
        void Save(Stream outputStream);
        void Save(string fileName);
        void Save();
        /// <summary>
        /// Writes the archive as an executable; the options or flavor argument decides which kind
        /// of extractor is produced.
        /// </summary>
        void SaveSelfExtractor(string exeToGenerate, SelfExtractorSaveOptions options);
        void SaveSelfExtractor(string exeToGenerate, SelfExtractorFlavor flavor);
        ICollection<ZipEntry> SelectEntries(string selectionCriteria);
        ICollection<ZipEntry> SelectEntries(string selectionCriteria, string directoryPathInArchive);
        ZipEntry UpdateDirectory(string directoryName, string directoryPathInArchive);
        ZipEntry UpdateDirectory(string directoryName);
        ZipEntry UpdateEntry(string entryName, byte[] byteContent);
        ZipEntry UpdateEntry(string entryName, string content, Encoding encoding);
        ZipEntry UpdateEntry(string entryName, Stream stream);
        ZipEntry UpdateEntry(string entryName, OpenDelegate opener, CloseDelegate closer);
        ZipEntry UpdateEntry(string entryName, WriteDelegate writer);
        ZipEntry UpdateEntry(string entryName, string content);
        ZipEntry UpdateFile(string fileName);
        ZipEntry UpdateFile(string fileName, string directoryPathInArchive);
        void UpdateFiles(IEnumerable<string> fileNames);
        void UpdateFiles(IEnumerable<string> fileNames, string directoryPathInArchive);
        void UpdateItem(string itemName);
        void UpdateItem(string itemName, string directoryPathInArchive);
    }
}
