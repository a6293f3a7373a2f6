/*
 * Lists the code languages known here, plus a Custom entry.
 */
namespace Cymevio.Database.Logic.CodeFactory
{
    public enum Language
    {
        CSharp,
        Java,
        Python,
        Ruby,
        PHP,
        VBNet,
        Custom
    }
}
