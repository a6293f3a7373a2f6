/*
 * Formats SerializerHelper can write; with Default it returns null.
 */
namespace Cymevio.Database.Data.Mapping
{
    public enum Serialization
    {
        Default,
        Xml,
        Json,
        Bson,
        Binary,
        Custom
    }
}
