/*
 * Kinds of parameter value, numbered 0 to 6 in declaration order.
 */
using System;

namespace Cymevio.Dashboard.Core.Data
{
	public enum ParameterType
	{
		Text, Date, Time, DateTime, Number, String, TextOpt
	}
}
