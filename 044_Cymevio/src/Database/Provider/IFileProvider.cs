/*
 * Operations for a file-backed source: open, save, refresh and close a file, and view or extract a
 * named item.
 */
using Cymevio.Database.Data;

namespace Cymevio.Database.Provider
{
    public interface IFileProvider
    {
        void OpenFile(string filePath);
        void SaveFile();
        void RefreshFile();
        void CloseFile(string filePath);
        void ViewItem(string itemName);
        void ExtractItem(string itemName);
    }
}
