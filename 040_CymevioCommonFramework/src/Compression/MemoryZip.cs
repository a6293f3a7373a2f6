/*
 * Keeps a zip archive in memory through a DotNetZip ZipFile with UTF-8 entry names. The archive is
 * either created empty, optionally with a password, or read from a stream. Entries are then added,
 * replaced or extracted into MemoryStreams, and the whole archive can be serialized back to a
 * stream. Every entry path comes from GetFileName, and Dispose releases the ZipFile.
 */
using System;

using Ionic.Zip;
using System.IO;
using System.Text;


namespace Cymevio.Common.Framework.Compression
{
    public class MemoryZip : IDisposable
    {
        public ZipFile zipFile = new ZipFile(Encoding.UTF8);
        public MemoryZip()
        {
            Init("");
        }

        public MemoryZip(string password)
        {
            Init(password);
        }

        /// <summary>
        /// An empty stream keeps the empty ZipFile from the field initializer instead of reading an
        /// archive.
        /// </summary>
        public MemoryZip(Stream stream)
        {
            if (stream.Length > 0)
            {
                zipFile = ZipFile.Read(stream, new ReadOptions { Encoding = Encoding.UTF8 });
            }
        }

        private void Init(string password)
        {
            // An empty password means no password is set on the archive.
            if (password != string.Empty)
            {
                zipFile.Password = password;
            }
        }

        /// <summary>
        /// ("docs", "a.txt") gives "docs/a.txt", while ("", "a.txt") gives "a.txt".
        /// </summary>
        public string GetFileName(string dir, string fileName)
        {
            if (dir == string.Empty)
                return fileName;
            return dir + "/" + fileName;
        }

        public void AddFile(string dir, string fileName, Stream fileStream)
        {
            string path = GetFileName(dir, fileName);
            // Rewinds the stream so the entry's data starts at its beginning, even if the caller
            // has just written to it.
            fileStream.Seek(0, SeekOrigin.Begin);
            zipFile.AddEntry(path, fileStream);
        }

        public void UpdateFile(string dir, string fileName, Stream fileStream)
        {
            string path = GetFileName(dir, fileName);
            // Only an existing entry is replaced, so a path that is not in the archive is silently
            // ignored.
            if (zipFile.ContainsEntry(path))
            {
                zipFile.UpdateEntry(path, fileStream);
            }
            // Writes back to disk only when the archive has a file name. An archive held only in
            // memory stays unsaved until GetAsStream.
            if (!string.IsNullOrEmpty(zipFile.Name))
                zipFile.Save();
        }

        public Stream ExractFile(string dir, string fileName)
        {
            string path = GetFileName(dir, fileName);
            foreach (var entry in zipFile.Entries)
            {
                // Uses an exact, case-sensitive match against the stored entry name and returns
                // the first match, or null if none matches.
                if (entry.FileName.Equals(path))
                {
                    var stream = new MemoryStream();
                    entry.Extract(stream);
                    stream.Seek(0, SeekOrigin.Begin);
                    return stream;
                }
            }
            return null;
        }

        public Stream GetAsStream()
        {
            var stream = new MemoryStream();
            // Serializes the whole archive on each call, then rewinds so the caller reads from the
            // start.
            zipFile.Save(stream);
            stream.Seek(0, SeekOrigin.Begin);
            return stream;
        }


        public void Dispose()
        {
            if (zipFile != null)
                zipFile.Dispose();
        }
    }
}
