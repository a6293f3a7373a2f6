using System.Data;
using System.IO;
using System.Net;
using Cymevio.Database.Provider.Converter;

namespace Cymevio.Database.Base.Logic
{
    /// <summary>
    /// An OData service over HTTP: its $metadata document and the entries of an entity set as
    /// JSON ("value" array).
    /// </summary>
    public class OpenDataClient
    {
        private string serviceUrl = string.Empty;
        private ICredentials credentials;

        public void Open(string url, string username, string password)
        {
            serviceUrl = url.TrimEnd('/');
            credentials = string.IsNullOrEmpty(username) ? null : new NetworkCredential(username, password);
        }

        private string Get(string url, string accept)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Accept = accept;
            if (credentials != null)
                request.Credentials = credentials;
            using (var response = request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream()))
                return reader.ReadToEnd();
        }

        public string ReadMetaData()
        {
            return Get(serviceUrl + "/$metadata", "application/xml");
        }

        /// <summary>
        /// The entries of an entity set; query is the OData query string ($filter=..., $top=...).
        /// </summary>
        public DataTable FindEntriesAsDataTable(string entitySet, string query)
        {
            var url = serviceUrl + "/" + entitySet + (string.IsNullOrEmpty(query) ? string.Empty : "?" + query.TrimStart('?'));
            var json = Newtonsoft.Json.Linq.JObject.Parse(Get(url, "application/json"));
            var value = json["value"] as Newtonsoft.Json.Linq.JArray ?? new Newtonsoft.Json.Linq.JArray(json);
            var ds = JObjectToDataSetConverter.ConvertJArrayToDataSet(value.ToString(), value, entitySet);
            return ds.Tables.Contains(entitySet) ? ds.Tables[entitySet] : new DataTable(entitySet);
        }
    }
}
