/*
 * Declares an empty base class that has no members for shared data types.
 */
namespace Cymevio.Common.Framework.Base
{
    public class BaseData
    {
    }
}
