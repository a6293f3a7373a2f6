/*
 * Chooses the XML-family export engine. Mongo providers always get MongoXmlDataExportEngine;
 * otherwise options.ExportType selects XML or XSD, and any other type yields null, which callers
 * have to check for.
 */
using Cymevio.Common.Framework;
using Cymevio.Database.Logic.Export;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Enterprise.Export.Data.Xml
{
	public class XmlDataExportFactory
	{
		public static BaseDataExportEngine CreateExporter(DatabaseProvider provider, DataExportOptions options)
		{
			if ((provider != null) && (provider.ProviderType == ProviderType.Mongo))
			{
                    return new MongoXmlDataExportEngine(provider, options);
			}
			else
			{
				switch (options.ExportType)
				{
					case DataExportType.XML:
						return new XmlDataExportEngine(provider, options);
					case DataExportType.XSD:
						return new XsdExportEngine(provider, options);
			    }
			}
			return null;
		}
	}
}
