/*
 * Parses OData-flavoured select commands. Besides the base SQL parsing, it registers the keywords
 * options, resource, top and skip. After parsing, it copies their values into Options,
 * ResourcePath, Count and Start, where top and skip override paging only when they are present.
 * ToUrl joins these into a service URL. ToODataQuery yields just the resource path, falling back
 * to the parsed table name.
 */
using System.Text;

namespace Cymevio.Database.Engine;

internal class ODataSelectCommandParser : Common.XmlClient.ParseSelectSql
    
{
    private string _options = "";

    public string Options
    {
        get => _options;
        set => _options = value;
    }

    private string _resourcePath = "";

    public string ResourcePath
    {
        get => _resourcePath;
        // Surrounding double quotes are stripped, so "\"Products\"" is stored as Products.
        set => _resourcePath = value.Trim('"');
    }


    public override void PreParse(string sql)
    {
        ReqisterQueryKeyWord("options", false);
        ReqisterQueryKeyWord("resource", false);
        ReqisterQueryKeyWord("top", false);
        ReqisterQueryKeyWord("skip", false);
    }

    public override void PostParse(string cmd)
    {
        Options = GetQueryValue("options", false);
        ResourcePath = GetQueryValue("resource", false);

        if (ContainsKey("top"))
        {
            Count = GetQueryValueAsInt("top", false);
        }

        if (ContainsKey("skip"))
        {
            Start = GetQueryValueAsInt("skip", false);
        }
    }

    public string ToUrl(string connectionString)
    {
        if (ResourcePath == string.Empty)
        {
            ResourcePath = TableName;
        }

        // A dotted path keeps only its second segment, so "NorthwindModel.Products" becomes
        // Products and "A.B.C" becomes B.
        var tmp = ResourcePath.Split('.');

        if (tmp.Length > 1)
        {
            ResourcePath = tmp[1];
        }

        connectionString = connectionString.TrimEnd('/');

        var url = connectionString + "/" + ResourcePath + "?";

        if (Count > 0)
        {
            url += "$top=" + Count.ToString();
        }

        if (Start > 1)
        {
            url += "&$skip=" + Start.ToString();
        }

        if (Options != string.Empty)
        {
            url = url.TrimEnd('&');
            url += "&" + Options;
        }

        // With no paging and no options, the bare "?" is removed and the URL ends at the resource
        // path.
        url = url.TrimEnd('?');

        return url;
    }

    public string ToODataQuery(string connectionString)
    {
        if (ResourcePath == string.Empty)
        {
            ResourcePath = TableName;
        }

        return ResourcePath;
    }

    public override string GetSample()
    {
        var sb = new StringBuilder();
        sb.AppendLine("select *  from Products$filter=Category eq 'Toys'&$orderby=Price");

        return sb.ToString();
    }
}
