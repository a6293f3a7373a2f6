/*
 * Contract for a component that returns its parameters as a dictionary of strings keyed by
 * strings.
 */
using System.Collections.Generic;
using Cymevio.Dashboard.Core.Data;
using Cymevio.Dashboard.Core.Parameters;

namespace Cymevio.Dashboard.Core
{
	public interface IParameterDComponent
	{
		Dictionary<string, string> GetParameters();
	}
}
