using Cymevio.Data.Base;

namespace Cymevio.Database.Provider.Xml
{
    /// <summary>
    /// An XML file (a DataSet written as XML) or an XML document read over HTTP.
    /// </summary>
    public class XmlProvider : ObjectDataProvider
    {
        public XmlProvider()
        {
            ProviderType = ProviderType.XML;
            SupportDataEdit = true;
        }

        protected override DatabaseType ClientType => ProviderType == ProviderType.JSON || ProviderType == ProviderType.JSONHttp ? DatabaseType.JSONHttp : DatabaseType.XML;
    }
}
