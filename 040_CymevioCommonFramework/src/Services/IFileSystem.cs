/*
 * Declares file access by folder: opening a stream, opening a file, listing files by extension,
 * and Save overloads that each return a string.
 */
using Cymevio.Business.Data.Base;
using Cymevio.Database.Provider;
using System.Collections.Generic;
using System.IO;

namespace Cymevio.Common.Framework.Services
{
    public interface IFileSystem
    {
        Stream Open(string folder, string fileName);

        string Save(string folder, string filePath, string filter, string ext, Stream data);

        string Save(ConnectionData cd, bool newItem, string folder, string filePath, string filter, string ext, Stream data);

        string Save(ConnectionData cd, string folder, string filePath, string filter, string ext, Stream data);

        /// <summary>
        /// The generic overloads take the data as object, so T is the only type information an
        /// implementation receives.
        /// </summary>
        string Save<T>(bool newItem, string folder, string filePath, string filter, string ext, object data);

        string Save<T>(string folder, string filePath, string filter, string ext, object data);

        string Save<T>(ProjectItem item);

        void OpenFile(string folder, string fileName);

        List<string> GetFiles(string folder, string ext);
    }
}
