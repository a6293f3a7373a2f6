// Stand-in for SharpMap.Forms: 052 DataViewStyle imports the namespace but uses no type from it.
namespace SharpMap.Forms
{
    internal static class Namespace
    {
    }
}
