// Stand-in for R.NET's RDotNet.NativeLibrary namespace: the callers only import it; R runs as a process here, so nothing is loaded natively.
namespace RDotNet.NativeLibrary
{
    internal static class Namespace
    {
    }
}
