/*
 * Converts an integer to its text form using the current culture.
 */
namespace Cymevio.Scripting.Extensions
{
    public class Foo
    {
        public string Bar(int value)
        {
            return value.ToString();
        }
    }
}
