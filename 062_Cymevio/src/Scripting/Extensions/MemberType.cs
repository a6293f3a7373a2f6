/*
 * Lists three kinds of member: method, property and indexed property.
 */
namespace Cymevio.Scripting.Extensions
{
    public enum MemberType
    {
        Method,
        Property,
        IndexProperty
    }
}
