/*
 * Lets an object write itself to a MemoryStream and rebuild from one.
 */
using System.IO;

namespace Cymevio.Common.Framework.Services
{
    public interface ICustomSerialization
    {
        MemoryStream Serialize();

        object Deserialize(MemoryStream ms);
    }
}
