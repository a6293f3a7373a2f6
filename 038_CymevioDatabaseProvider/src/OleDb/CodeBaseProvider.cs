/*
 * Adds nothing to OleDbProvider and relies on its parameterless constructor.
 */
namespace Cymevio.Database.Provider.OleDb
{
    public class CodeBaseProvider : OleDbProvider
    {
        public CodeBaseProvider()
        {
        }
    }
}
