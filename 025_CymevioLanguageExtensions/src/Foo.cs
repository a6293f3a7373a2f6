/*
 * Returns the integer formatted as text with the current culture's rules.
 */
namespace Cymevio.Language.Extensions
{
	public class Foo
	{
		public string Bar(int value)
		{
			return value.ToString();
		}
	}
}
