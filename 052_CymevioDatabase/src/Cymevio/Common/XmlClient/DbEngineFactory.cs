using System;
using Cymevio.Database.Engine.XMLEngine;
using Cymevio.Database.Engine.TextEngine;
using Cymevio.Database.Engine;
using Cymevio.Database.Objects.Connection.Db;
using Cymevio.Data.Base;
namespace Cymevio.Common.XmlClient
{
    class DbEngineFactory
    {
        /// <summary>
        /// Picks the reader for a connection; any type without a branch below falls back to
        /// XmlFileClient.
        /// </summary>
        internal static IDataClient GetDbEngine(XmlConnectionInfo xmlconn, DatabaseType dbType)
        {

            // Rewriting dbType before the chain sends web sources to the HTTP branches, and the
            // rewritten type is also the one the client is tagged with.
            if (dbType == DatabaseType.XML && xmlconn.Source.StartsWith("http://"))
                dbType = DatabaseType.XMLHttp; // force http source to use Http File Client

            if (dbType == DatabaseType.JSON && xmlconn.Source.StartsWith("http://"))
                dbType = DatabaseType.JSONHttp; // force http source to use Http File Client




           
            // Every branch below assigns Iclient, so the dereference after the chain never sees
            // null.
            IDataClient Iclient=null;
            // XML and XMLFile both map to XmlFileClient.
            if (dbType == DatabaseType.XML)
            {
                Iclient = new XmlFileClient();
            }
            else if (dbType == DatabaseType.XMLFile)
            {
                Iclient = new XmlFileClient();
               
            }
            else if (dbType == DatabaseType.XMLHttp)
            {
                Iclient = new XmlFileHttpClient();

            }
            
            else if (dbType == DatabaseType.JSONHttp)
            {
                Iclient = new JsonFileClient();
            }
           
            else if (dbType == DatabaseType.CSV)
            {
                Iclient = new CsvClient();
            }
            else if (dbType == DatabaseType.WebDbBridge)
            {
                Iclient = new WebDbBridgeClient();

            }
            else if (dbType == DatabaseType.HttpDBProxy)
            {
                Iclient = new WebDbProxyClient();
            }
            else if (dbType == DatabaseType.FileSystem)
            {
                Iclient = new FileSystemClient();
            }
            else if (dbType == DatabaseType.Object)
            {
                Iclient = new ObjectFileClient();
            }
            else if (dbType == DatabaseType.Rest)
            {
                Iclient = new Database.Engine.RestClient();
            }
            
            else if (dbType == DatabaseType.OData)
            {
                Iclient = new Database.Engine.ODataClient();
            }
            
            else if (dbType == DatabaseType.SharePoint)
            {
                Iclient = new Database.Engine.SharePointClient();
            }
            
         

            else
            {
                Iclient = new XmlFileClient();
            }
           
            Iclient.DatabaseType = dbType;
           
            return Iclient;
        }


    }
}
