/*
 * Exposes a text buffer as the "StrBuilder" extension; appended text accumulates until Clear, and
 * ToString returns it.
 */
using System.Text;

namespace Cymevio.Language.Extensions
{
	public class StringBuilderExtension : ISqlExtension
	{
		private StringBuilder sb = new StringBuilder();

		public StringBuilderExtension()
		{
		}
		public string FullName()
		{
			return "StrBuilder";
		}
		public void Cancel()
		{
		}
		public void Clear()
		{
			this.sb.Clear();
		}
		public void AppendLine(string value)
		{
			sb.AppendLine(value);
		}
		public void AppendFormat(string format, params object[] args)
		{
			sb = sb.AppendFormat(format, args);
		}
		public void Append(string value)
		{
			sb.Append(value);
		}
		/// <summary>
		/// Public, so Run can also call it by the method name ToString.
		/// </summary>
		public override string ToString()
		{
			return sb.ToString();
		}
	}
}
