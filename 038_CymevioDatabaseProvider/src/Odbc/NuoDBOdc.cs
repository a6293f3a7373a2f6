/*
 * Defines an OdbcProvider subclass that adds nothing; its empty constructor only runs the base
 * one.
 */
namespace Cymevio.Database.Provider.Odbc
{
    public class NuoDBOdc : OdbcProvider
    {
        public NuoDBOdc()
        {
        }

    }
}
