namespace mshtml
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Base MSHTML document interface; no member of it is called here.
    /// </summary>
    [Guid("626FC520-A41E-11CF-A731-00A0C9082637"), TypeIdentifier, ComImport]
    public interface IHTMLDocument
    {
    }
}
