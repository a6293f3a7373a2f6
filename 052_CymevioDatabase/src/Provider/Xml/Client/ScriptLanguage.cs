/*
 * Lists four script languages as an internal enumeration.
 */
namespace Cymevio.Database.Provider.Xml.Client
{
    internal enum ScriptLanguage
    {
        CSharp,
        VBNet,
        FSharp,
        Python
    }
}
