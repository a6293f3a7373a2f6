namespace Cymevio.Common.Xml
{
    /// <summary>
    /// XML helpers of the common framework. The search engine names this type to reference the
    /// framework assembly when it compiles search code.
    /// </summary>
    public static class XmlUtil
    {
    }
}
