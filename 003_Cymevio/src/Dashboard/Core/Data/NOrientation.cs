using System.Linq;
using System.Text; using System.Xml.Serialization;
using System.Drawing.Design;
using PropertyTools;

namespace Cymevio.Dashboard.Core.Data
{
	/// <summary>
	/// Specifies whether an element is arranged from top to bottom,
	/// or from left to right.
	/// </summary>
	public enum NOrientation
	{
		/// <summary>
		/// Horizontal is 0, the default for a new field.
		/// </summary>
		Horizontal = 0,
		Vertical = 1
	}
}
