/*
 * String variable, the only element type NDashboard declares for its Variables list.
 */
using Cymevio.Common.Object;
using System.Xml.Serialization;

namespace Cymevio.Dashboard.Core.Data
{
	public class NStringVariable : NBaseVariable
	{
	}
}
