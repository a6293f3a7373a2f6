/*
 * Horizontal placement choices; Left comes first, so it is value 0 and the default.
 */
using Cymevio.Common.Object;
using System.Xml.Serialization;
using System.Drawing.Design;

namespace Cymevio.Dashboard.Core.Style
{
	public enum HorizontalAlignment
	{
		Left,
		Center,
		Right,
		Stretch,
		None
	}
}
