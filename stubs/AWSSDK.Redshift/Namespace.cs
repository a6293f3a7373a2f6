// Stand-in for AWSSDK.Redshift: three 052 connection-info files import Amazon.Redshift but use no type from it.
namespace Amazon.Redshift
{
    internal static class Namespace
    {
    }
}
