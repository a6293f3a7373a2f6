/*
 * HexString is 1 and BinaryChar is 2, so the default value 0 names no member.
 */
namespace Cymevio.Database.Shared.Export
{
    public enum BlobDataExportMode
    {
        HexString = 1,
        BinaryChar
    }
}
