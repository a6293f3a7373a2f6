/*
 * Gives general database code a Snowflake connection-string builder, already filled in with fixed
 * key=value settings when the object is built.
 */
using Snowflake.Data.Client;
using System.Data.Common;
using Cymevio.Database.Objects.Connection;

namespace Cymevio.Database.Provider
{
    public class SnowflakeConnectionString : DbConnectionString
    {
        public SnowflakeDbConnectionStringBuilder ConnStrBuilder = new SnowflakeDbConnectionStringBuilder();

        public SnowflakeConnectionString()
        {
            // string.Format gets no arguments here, so the text passes through unchanged before
            // the builder parses it into its separate entries.
            ConnStrBuilder.ConnectionString = string.Format("scheme=MySchema;\n\rhost=https://sample-account.example/;\n\raccount=MyACCOUNT;\nrole=SYSADMIN;\n\rdb=SNOWFLAKE_SAMPLE_DATA;\n\rschema=TPCDS_SF10TCL;\n\rwarehouse=aaa;\n\ruser=AAAA;\n\rpassword=xxx;");
        }

        public override DbConnectionStringBuilder ConnectionStringBuilder()
        {
            // Returns the public field itself, not a copy, so edits made through either path
            // change one shared builder.
            return ConnStrBuilder;
        }
    }
}
