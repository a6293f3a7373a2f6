/*
 * Provides a generic REST data client. Open resolves a database (endpoint) name, then InitSchema
 * fetches that endpoint and registers each table in the response as an empty schema table. Queries
 * go through GetData: it issues a GET via the overridable WebCall, converts the body to a DataSet
 * as XML, JSON or raw HTML depending on content type, and picks the table matching the requested
 * name. XML and JSON conversion are virtual, so subclasses such as the OData client can reshape
 * responses while keeping this request and table-selection path.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;


namespace Cymevio.Database.Engine;

public class EndPoint
{
    public string Name { get; set; } = string.Empty;
}

internal class RestDataSet : Data.DataSetEx
{
    public ObservableCollection<EndPoint> EndPoints = new ObservableCollection<EndPoint>();
}

internal class RestClient : Base.BaseDataClient
{
    private RestDataSet restDataSet;

    protected Objects.Connection.RestConnectionInfo connInfo = new Objects.Connection.RestConnectionInfo();

    private Dictionary<string, string> keys = new Dictionary<string, string>();

    /// <summary>
    /// TheDataSet points at the RestDataSet instance, so every schema table registered later lands
    /// in it.
    /// </summary>
    public RestClient()
    {
        restDataSet = new RestDataSet();
        TheDataSet = restDataSet;
    }

    public override Common.XmlClient.ParseSelectSql GetSelectParser()
    {
        return new Provider.Engine.Object.RestSelectCommandParser();
    }

    public override void Open(string connectionString)
    {
        connInfo.Init(connectionString);

        IsWebSource = true;
        DatabaseName = connInfo.Database;

        // When no database is configured, the first entry of GetDatabaseList is used. That list is
        // never empty, because it falls back to the last path segment of the source.
        if (connInfo.Database == "")
        {
            var dbList = GetDatabaseList();
            DatabaseName = dbList[0];
        }

        ExecutionType = QueryExecutionType.Hierarchical;
        InitSchema();
    }

    public override List<string> GetDatabaseList()
    {
        var t = new List<string>();

        foreach (var u in connInfo.EndPointItems)
        {
            t.Add(u);
        }

        if (connInfo.EndPointItems.Length == 0)
        {
            var s = connInfo.Source.Substring(connInfo.Source.LastIndexOf('/') + 1);
            t.Add(s);
        }

        return t;
    }

    public override void ChangeDatabase(string dbName)
    {
        DatabaseName = dbName;
        InitSchema();
    }

    public override void InitSchema()
    {
        // The database name serves as the URL path, the parent and the object name of the root
        // request.
        var c = DatabaseName;

        var tmp = c;
        var url = GetFullUrl(c, "");
        var dt = GetData(tmp, tmp, tmp, url, "");

        // Tables are cleared only after the fetch, so an exception from GetData leaves the
        // previous schema in place.
        TheDataSet.Tables.Clear();

        foreach (DataTable t in dt.DataSet != null ? dt.DataSet.Tables : new DataSet().Tables)
        {
            // Each registered table is empty. Tag keeps the response table's name, and Namespace
            // is "database.table", which GetDataTable later splits to find the endpoint.
            var o = new Objects.DataTableEx(t.TableName);
            o.Tag = t.TableName;
            o.Namespace = DatabaseName + "." + t.TableName;
            TheDataSet.Tables.Add(o);
        }
    }

    public Provider.DataDocument LoadData(string tableName, string sqlCmd, string url, int start, int count)
    {
        var R = new Provider.DataDocument();
        R.SupportsPaging = true;
        R.Name = tableName;
        R.Query = sqlCmd;
        R.Start = start;
        R.Count = count;

        // Endpoint and parent are passed empty, so the table lookup falls back to objectName or
        // the first table of the response. The URL is used exactly as given.
        var t = GetData("", "", tableName, url, sqlCmd);
        R.DataTable = t;
        return R;
    }

    private string GetFullUrl(string tableName, string path)
    {
        var sourceUrl = connInfo.Source.TrimEnd(' ');
        sourceUrl = sourceUrl.TrimEnd('/');

        if (tableName != string.Empty)
        {
            tableName = tableName.TrimStart('/');
        }

        return sourceUrl + "/" + tableName + path;
    }

    public override DataTable GetDataTable(string tableName, Objects.DataTableEx result,
        Common.XmlClient.ParseSelectSql sqlo, string sql)
    {
        var n = tableName.Split('.');
        var endpoint = "";
        var name = tableName;

        if (n.Length > 1)
        {
            name = n[1];
        }

        // sqlo must be a RestSelectCommandParser, as GetSelectParser supplies, because its Path is
        // read below without a null check.
        var _sqlo = sqlo as Provider.Engine.Object.RestSelectCommandParser;

        var ep = endpoint != string.Empty && keys.ContainsKey(endpoint) ? keys[endpoint] : "";

        if (ep == "")
        {
            ep = DatabaseName;
        }

        // The namespace of a registered table supplies the endpoint only when DatabaseName is
        // empty.
        var dt = TheDataSet.Tables[tableName];
        if (dt != null)
        {
            n = dt.Namespace.Split('.');
        }

        if (ep == "" && n.Length > 0)
        {
            ep = n[0];
        }

        // The URL is the endpoint plus the parser's path, not the table name. For example,
        // DatabaseName "api" with Path "/users" requests Source/api/users.
        var url = GetFullUrl(ep, _sqlo.Path);


        return GetData(endpoint, ep, name, url, sql);
    }

    internal virtual DataTable GetData(string endpoint, string parent, string objectName, string url, string query)
    {
        return GetData(endpoint, parent, objectName, url, query, connInfo.ContentType, connInfo.Accept);
    }

    internal virtual DataTable GetData(string endpoint, string parent, string objectName, string url,
        string query, string contentType,
        string accept)
    {
        // Names starting with "$" are answered from TheDataSet without any web request, and the
        // result is null if no such table exists.
        if (objectName.StartsWith("$"))
        {
            return TheDataSet.Tables[objectName];
        }

        Data.DataSetEx ds = null;

        using (var response = WebCall(url, query, contentType, accept, connInfo.Username, connInfo.Password))
        {
          
            var rez = GetResponseStream(response);

            // The format is chosen from the requested contentType. Only when that names neither
            // xml nor json is the response's own content type checked for html.
            if (contentType.IndexOf("xml", StringComparison.OrdinalIgnoreCase) != -1)
            {
                ds = ConvertXmlResult(objectName, rez);
            }
            else if (contentType.IndexOf("json", StringComparison.OrdinalIgnoreCase) != -1)
            {
                ds = ConvertJsonResult(endpoint, parent, objectName, url, rez);
            }
            else
            {
                if (response.ContentType.IndexOf("html", StringComparison.OrdinalIgnoreCase) != -1)
                {
                    // HTML is not parsed. The whole body goes into a single "Data" cell of a
                    // one-row "Result" table.
                    ds = new Data.DataSetEx("MainDataSet");
                    var t = new Objects.DataTableEx("Result");
                    t.Columns.Add("Data");
                    ds.Tables.Add(t);

                    using (var reader = new System.IO.StreamReader(rez))
                    {
                        var ts = reader.ReadToEnd();
                        var dataRow = t.NewRow();
                        t.Rows.Add(dataRow);
                        dataRow[0] = ts;
                    }
                }
                else
                {
                    ds = ConvertJsonResult(endpoint, parent, objectName, url, rez);
                       
                }
            }
            
        }

        var objectName2 = objectName;

        // Lookup order: the table named objectName, then "parent_objectName", then the first
        // table, and finally a new empty table.
        var result = ds.Tables[objectName2];

        if (result == null)
        {
            result = ds.Tables[parent + "_" + objectName];
        }

        if (result == null && ds.Tables.Count > 0)
        {
            result = ds.Tables[0];
        }

        if (result == null)
        {
            return new Objects.DataTableEx();
        }
        else
        {
            var target = result as Objects.DataTableEx;
            if (target != null)
            {
                target.Info = url;
            }

            if (result != null)
            {
                // The request URL is stored under "Metrics". Add throws if that key already exists
                // on the table.
                result.ExtendedProperties.Add("Metrics", url);
            }
        }

        return result;
    }

    /// <summary>
    /// Virtual so subclasses can replace the transport. The query argument is not part of the GET
    /// issued here.
    /// </summary>
    internal virtual System.Net.WebResponse WebCall(string url, string query, string contentType, string accept,
        string Username,
        string Password)
    {
        return Helper.GenericProxies.RestGet(url, contentType, accept, Username, Password);
    }

    internal virtual Data.DataSetEx ConvertJsonResult(string schema, string parent, string objectName,
        string url, Stream stream)
    {
        using (var sr = new StreamReader(stream))
        {
            var json = sr.ReadToEnd();
            return ConvertJsonResult(schema, parent, objectName, url, json);
        }
    }

    internal virtual Data.DataSetEx ConvertJsonResult(string schema, string parent, string objectName,
        string url, string json)
    {
        // An empty body yields an empty DataSetEx named after the object instead of a parse error.
        if (json == "")
        {
            return new Data.DataSetEx(objectName);
        }

        var retVal = Provider.Converter.JObjectToDataSetConverter.ConvertToDataSet(json, parent);

        return retVal;
    }

    internal virtual Data.DataSetEx ConvertXmlResult(string objectName, Stream stream)
    {
        // The DataSet is named after the object, and ReadXml infers tables from the document's
        // element structure.
        var ds = new Data.DataSetEx(objectName);
        ds.ReadXml(stream);

        var t = ds.Tables.Count > 0 ? ds.Tables[0] : null;

        return ds;
    }


    /// <summary>
    /// Returns false for every column. Subclasses can override it to exclude columns.
    /// </summary>
    public virtual bool IgnoreColumn(string colName)
    {
        return false;
    }
}
