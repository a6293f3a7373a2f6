/*
 * Read-only file name, file path and change flag of an open file.
 */
namespace Cymevio.Common.Framework
{
    public interface IFileControl
    {
        string FileName { get; }

        string FilePath { get; }

        bool IsChanged { get; }
    }
}
