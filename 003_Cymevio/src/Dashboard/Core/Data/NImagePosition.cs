/*
 * Side of an item where an image is placed: left, right, top or bottom, numbered 0 to 3.
 */
using System;
using System.Collections.Specialized; using System.Linq;
using Cymevio.Common.Object; using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;

namespace Cymevio.Dashboard.Core.Data
{
	public enum NImagePosition
	{
		Left, Right, Top, Bottom
	}
}
