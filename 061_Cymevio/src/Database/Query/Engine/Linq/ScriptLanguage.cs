/*
 * Lists script languages with implicit values from CSharp at 0 to JSON at 9.
 */
namespace Cymevio.Database.Query.Engine.Linq
{
    public enum ScriptLanguage
    {
        CSharp,
        VBNet,
        FSharp,
        JavaScript,
        Python,
        Java,
        Ruby,
        SQL,
        TSQL,
        JSON
    }
}
