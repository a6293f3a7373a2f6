/*
 * Imports XML through the base class unchanged, using its default XmlToDataSetReader.
 */
using Cymevio.Common.Framework;

namespace Cymevio.Database.Enterprise.Import.Xml
{
	public class XmlImportManager : BaseTextImportManager
	{
		public XmlImportManager(ILocalizationProvider locProvider, string logFile) : base(locProvider, logFile)
		{
		}
	}
}
