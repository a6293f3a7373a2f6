using Cymevio.Database.Provider.Util;

namespace Cymevio.Database.Objects.Connection
{
    /// <summary>
    /// Source=...;Database=...;Password=...: a project or archive file, a data set, an endpoint.
    /// </summary>
    public class BaseConnectionInfo : DbConnectionString
    {
        public override void Init(string conStr)
        {
            var items = SqlUtil.SplitToTokens(conStr);
            Source = SqlUtil.GetValue("Source", items);
            Database = SqlUtil.GetValue("Database", items);
            Username = SqlUtil.GetValue("Username", items);
            Password = SqlUtil.GetValue("Password", items);
            Authentication = Username.Length > 0;
        }

        public override string ToString()
        {
            ConnectionString = "Source=" + Source + ";" + (Database.Length > 0 ? "Database=" + Database + ";" : string.Empty)
                + (Username.Length > 0 ? "Username=" + Username + ";" : string.Empty) + (Password.Length > 0 ? "Password=" + Password + ";" : string.Empty);
            return ConnectionString;
        }
    }

    /// <summary>
    /// A project archive (ZipDB).
    /// </summary>
    public class ZipDBConnectionInfo : BaseConnectionInfo
    {
    }

    /// <summary>
    /// A Kaggle data set: Source is the data set ("owner/name"), Database its file.
    /// </summary>
    public class KaggleConnectionInfo : BaseConnectionInfo
    {
    }

    /// <summary>
    /// A REST service: Source is the base URL, EndPoint the resources read from it (separated by
    /// '|'), ContentType and Accept the headers of the requests.
    /// </summary>
    public class RestConnectionInfo : BaseConnectionInfo
    {
        public string[] EndPointItems { get; set; } = new string[0];
        public string ContentType { get; set; } = "application/json";
        public string Accept { get; set; } = "application/json";

        public override void Init(string conStr)
        {
            base.Init(conStr);
            var items = SqlUtil.SplitToTokens(conStr);
            EndPointItems = SqlUtil.GetValue("EndPoint", items).Split(new[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries);
            var ct = SqlUtil.GetValue("ContentType", items);
            if (ct.Length > 0)
                ContentType = ct;
            var accept = SqlUtil.GetValue("Accept", items);
            if (accept.Length > 0)
                Accept = accept;
        }

        public override string ToString()
        {
            ConnectionString = base.ToString() + "EndPoint=" + string.Join("|", EndPointItems) + ";ContentType=" + ContentType + ";Accept=" + Accept + ";";
            return ConnectionString;
        }
    }
}
