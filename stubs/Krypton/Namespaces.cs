// Stand-in for Krypton Toolkit and Ribbon: 020 imports ComponentFactory.Krypton.Ribbon and .Toolkit but uses no type from them.
namespace ComponentFactory.Krypton.Ribbon
{
    internal static class Namespace
    {
    }
}

namespace ComponentFactory.Krypton.Toolkit
{
    internal static class Namespace
    {
    }
}
