/*
 * Border kinds, either none or a single line, numbered 0 and 1 by position.
 */
using Cymevio.Common.Object;
using System.Xml.Serialization;

namespace Cymevio.Dashboard.Core.Data
{
	public enum NBorderType
	{
		None, SingleLine
	}
}
