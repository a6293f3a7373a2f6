/*
 * Border sides as bit flags; All is 15, which is Left, Right, Top and Bottom (1+2+4+8) combined.
 */
using System.Drawing.Design;
using System.Xml.Serialization;
using Cymevio.Common.Object;

namespace Cymevio.Dashboard.Core.Data
{
	public enum NBorderSide
	{
		None = 0, Left = 1, Right = 2, Top = 4, Bottom = 8, All = 15
	}
}
