/*
 * Empty base class that ChartExportManager derives from.
 */
using Cymevio.Common.Utility;
using Cymevio.Database.Provider;
using Cymevio.Framework.Services;
using Cymevio.Charting.Core.Data;

namespace Cymevio.Charting.Core
{
	public class BaseChartManager
	{
	}
	
}
