/*
 * Lists property group names; its only member matches the "General" key.
 */
namespace Cymevio.Database.Data.Property
{
    public enum PropertyTypes
    {
        General,
    }
}
