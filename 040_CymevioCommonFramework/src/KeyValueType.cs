/*
 * Value kinds numbered from 1, so the default zero matches no member.
 */
namespace Cymevio.Common.Framework
{
    public enum KeyValueType
    {
        String = 1,
        Int = 2,
        Double = 3,
        Float = 4,
        Bool = 5
    }
}
