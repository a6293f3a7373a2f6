/*
 * Border styles with explicit values that do not follow declaration order; None is set apart at
 * 100.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using Cymevio.Common.Object;

namespace Cymevio.Dashboard.Core.Data
{
	public enum NBorderStyle
	{
		[Description("SolidLine")]
		SolidLine = 1,
		[Description("Shadow3D")]
		Shadow3D = 3,
		Shadow = 2, RoundedRect = 4, RoundedBorder = 5, Borderless = 6, Invisible = 7,
		None = 100
	}
}
