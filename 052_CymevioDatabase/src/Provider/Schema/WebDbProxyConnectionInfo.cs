using Cymevio.Database.Objects.Connection;
using Cymevio.Database.Provider.Util;

namespace Cymevio.Database.Provider.Schema
{
    /// <summary>
    /// A database reached through the HTTP database proxy: the proxy URL (Source), the database
    /// behind it, the proxy's security password and the database account.
    /// </summary>
    public class WebDbProxyConnectionInfo : BaseConnectionInfo
    {
        public string SecurityPassword { get; set; } = string.Empty;

        public override void Init(string conStr)
        {
            base.Init(conStr);
            SecurityPassword = SqlUtil.GetValue("SecurityPassword", SqlUtil.SplitToTokens(conStr));
        }

        public override string ToString()
        {
            ConnectionString = base.ToString() + (SecurityPassword.Length > 0 ? "SecurityPassword=" + SecurityPassword + ";" : string.Empty);
            return ConnectionString;
        }
    }
}
