/*
 * Declares an empty class that has only a parameterless constructor and holds no state.
 */
namespace Cymevio.Database.Provider
{
    public class DriverManager
    {
        public DriverManager()
        {
        }

    }
}
