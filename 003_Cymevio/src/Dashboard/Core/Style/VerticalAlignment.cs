/*
 * Vertical placement choices; Top is value 0 and the default, though TextComponent starts at
 * Center.
 */
using System.Text; using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using Cymevio.Common.Object;

namespace Cymevio.Dashboard.Core.Style
{
	public enum VerticalAlignment
	{
		Top,
		Center,
		Bottom,
		Stretch,
		None
	}
}
