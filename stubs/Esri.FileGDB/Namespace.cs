// Stand-in for the Esri File Geodatabase API: 052 DbUtil imports Esri.FileGDB but uses no type from it.
namespace Esri.FileGDB
{
    internal static class Namespace
    {
    }
}
