/*
 * Names the kinds of data source the data layer can target, from local files to web services.
 */
namespace Cymevio.Data.Base
{
    public enum DatabaseType
    {
        XmlDb,
        Xsd,
        Xml,
        XMLHttp,
        XMLFile, 
        OData,
        JSON,
        JsonHttp,
        Csv,
        Csv2,
        Tab,
        WebDbBridge,
        HttpDbProxy,
        FileSystem,
        Object,
        Rest,
        SharePoint,
        WordPress,
        EsriFileGdb,
        ZipDb,
        Redis,
        Custom,
        Kaggle,
        GraphQL,
        Project,
        Log4Net,
        Instagram,
        Linkedin,
        Google,
        /// <summary>
        /// Each alias shares its target's value, so XML equals Xml.
        /// </summary>
        XML = Xml, CSV = Csv, JSONHttp = JsonHttp, HttpDBProxy = HttpDbProxy
    }
}
