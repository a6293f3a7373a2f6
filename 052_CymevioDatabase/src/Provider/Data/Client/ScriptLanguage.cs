/*
 * Script languages, numbered from CSharp at zero through Python.
 */
namespace Cymevio.Database.Provider.Data.Client{
    internal enum ScriptLanguage
    {
        CSharp = 0,
        VBNet = 1,
        FSharp = 2,
        Python = 3,
    }
}
