/*
 * Converts PostgreSQL connection settings on DbConnectionInfo to and from a semicolon-separated
 * connection string.
 */
namespace Cymevio.Database.Provider.Data.Connection
{
    using Cymevio.Database.Provider.Data;
    using Cymevio.Database.Provider.Util;
    using System;

    public class PostgreConnectionInfo : DbConnectionInfo
    {
        public override void ToConnectionString()
        {
            // Appends fixed options: pooling on, UNICODE encoding, a 60-second timeout and
            // SslMode=Prefer. These come after the five values taken from the base properties.
            string str = string.Format("Server={0};Port={1};Database={2};UserId={3};Password={4};Pooling=true;Encoding=UNICODE;Timeout=60;SslMode=Prefer;", new object[] { base.Host, base.Port, base.DatabaseName, base.Username, base.Password });
            base.ConnectionString = str;
        }

        public override void FromConnectionString(string conStr)
        {
            // Dropping empty entries lets a trailing ';' pass, as in "Server=h;Port=5432;".
            string[] strArray = conStr.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            // Only the five keys written above are read back, under the same names such as
            // "UserId". The fixed options are never restored onto the object.
            base.Host = SqlUtil.GetValue("Server", strArray);
            base.Port = SqlUtil.GetValue("Port", strArray);
            base.DatabaseName = SqlUtil.GetValue("Database", strArray);
            base.Username = SqlUtil.GetValue("UserId", strArray);
            base.Password = SqlUtil.GetValue("Password", strArray);
        }
    }
}
