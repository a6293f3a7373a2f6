/*
 * Declares a contract that exposes a file's name and path, both settable.
 */
namespace Cymevio.Common.Data{
    public interface IFileInfo
    {
        string Name { get; set; }
        string FilePath { get; set; }
    }
}
