/*
 * Declares an empty GFSEngine class in the GridFS logic namespace.
 */
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.GridFS
{
    public class GFSEngine
    {
    }
}
