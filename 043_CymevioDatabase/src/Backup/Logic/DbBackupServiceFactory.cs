/*
 * Picks the backup service for a provider and supplies zip helpers that backup services can
 * inherit. BaseDbBackupService works with an archive path, not an open archive. Each call opens
 * the archive, adds one entry and saves it, so CreateZipFile has to run before AddFile or AddText,
 * and every call rewrites the file.
 */
using Ionic.Zip;
using Cymevio.Common.IO;
using Cymevio.Database.Logic.Backup;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Util;
using Cymevio.Database.Shared;
using Cymevio.Database.Shared.Search;
using Cymevio.Database.Shared.Settings;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.IO.Compression;
using ZipFile = Ionic.Zip.ZipFile;
using System.Security.Cryptography;
using System.Text;

namespace Cymevio.Database.Backup.Logic
{
    public class DbBackupServiceFactory
    {
        /// <summary>
        /// Returns a new SqlBackupService for every provider.
        /// </summary>
        public static IDbBackupService CreateService(DatabaseProvider provider)
        {
            var dbType = provider.ProviderType;
            return new SqlBackupService();
        }
    }

    public class BaseDbBackupService
    {

        public void CreateZipFile(string zipFile)
        {
            // Saving an archive with no entries writes an empty zip at zipFile, which later
            // AddFile or AddText calls open.
            using (ZipFile zip = new ZipFile(Encoding.UTF8))
            {
                zip.Save(zipFile);
            }
        }

        public void AddFile(string zipFile, string fileName, string dirName, string filePath)
        {
            // FileMode.Open throws if filePath does not exist. The stream stays open until the
            // inner call has saved, because the entry reads from it during Save.
            using (var fs = new FileStream(filePath, FileMode.Open))
            {
                AddFile(zipFile, fileName, dirName, fs);
            }
        }

        public void AddFile(string zipFile, string fileName, string dirName, Stream stream)
        {
            using (ZipFile zip = new ZipFile(zipFile, Encoding.UTF8))
            {
                var entryName = fileName;
                // Entries go under dirName with a forward slash, e.g. "Data" and "db.backup" give
                // "Data/db.backup"; an empty dirName puts the entry at the archive root.
                if (dirName != string.Empty)
                {
                    entryName = dirName + "/" + fileName;
                }

                zip.AddEntry(entryName, stream);
                zip.Save();
            }
        }

        public void AddText(string zipFile, string fileName, string dirName, string content)
        {
            // Opens the existing archive with ZipFile.Read and stores content as a text entry,
            // following the same naming rule as AddFile.
            using (ZipFile zip = ZipFile.Read(zipFile))
            {
                var entryName = fileName;
                if (dirName != string.Empty)
                {
                    entryName = dirName + "/" + fileName;
                }
                zip.AddEntry(entryName, content);
                zip.Save();
            }
        }
    }
}
