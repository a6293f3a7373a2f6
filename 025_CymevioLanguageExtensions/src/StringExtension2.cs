/*
 * Adds a Dump method to strings that writes the string and a line break to the console.
 */
using System;

namespace Cymevio.Language.Extensions
{
	public static class StringExtension2
	{
		public static void Dump(this string str)
		{
			Console.WriteLine(str);
		}
	}
}
