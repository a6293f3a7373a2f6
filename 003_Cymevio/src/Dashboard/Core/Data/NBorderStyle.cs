using System.ComponentModel;
using System.Xml.Serialization;
using Cymevio.Common.Object;

namespace Cymevio.Dashboard.Core.Data
{
	/// <summary>
	/// Numbers are not consecutive; XML stores the names.
	/// </summary>
	public enum NBorderStyle
	{
		[Description("SolidLine")]
		SolidLine = 1,
		[Description("Shadow3D")]
		Shadow3D = 3,
		None = 100
	}
}
