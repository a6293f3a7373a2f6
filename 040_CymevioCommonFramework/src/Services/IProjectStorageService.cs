/*
 * Stores and loads file streams by directory and file name within a project.
 */
using System.IO;

namespace Cymevio.Common.Framework.Services
{
    public interface IProjectStorageService
    {
        void StoreFileToProject(string dir, string filName, Stream stream);

        Stream LoadFileFromProject(string dir, string filName);
    }
}
