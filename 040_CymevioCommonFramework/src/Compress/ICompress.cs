/*
 * Declares zip archive operations: creating an archive with a password, adding single files or
 * directories, writing a stream or text into an entry under a directory, and extracting an entry
 * either to a file path or as a Stream.
 */
using System.IO;

namespace Cymevio.Common.Framework.Compress
{
    public interface ICompress
    {
        void CreateZipFile(string zipFile, string password);

        void AddFile(string zipFile, string filePath, string fileName);

        void AddFile(string zipFile, string filePath);

        void AddDirectoryToZip(string zipFile, string dirPath, bool recursive, string password);

        void SaveFile(string zipFile, string fileName, string directory, Stream stream);

        void SaveFile(string zipFilePath, string fileName, string directory, string content);

        void ExractFile(string zipFile, string fileName, string targetFilePath, string password);

        Stream ExractFile(string zipFile, string fileName, string password);
    }
}
