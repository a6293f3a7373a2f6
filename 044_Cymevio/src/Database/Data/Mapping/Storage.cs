/*
 * Chooses between default storage and a blob for a mapped class.
 */
namespace Cymevio.Database.Data.Mapping
{
    public enum Storage
    {
        Default,
        Blob
    }
}
