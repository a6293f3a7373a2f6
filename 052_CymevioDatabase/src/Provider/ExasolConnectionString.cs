/*
 * Wraps the Exasol connection string builder as a DbConnectionString. The constructor seeds the
 * builder with a fixed default string, and Init replaces it. ToString copies the builder's current
 * string into the base ConnectionString before returning it.
 */
using Cymevio.Database.Objects.Connection;
using System.Data.Common;

namespace Cymevio.Database.Provider
{
	public class ExasolConnectionString : DbConnectionString
	{
		public Exasol.EXADataProvider.EXAConnectionStringBuilder ConnStrBuilder = new Exasol.EXADataProvider.EXAConnectionStringBuilder();

		public ExasolConnectionString()
		{
			ConnStrBuilder.ConnectionString = string.Format(@"Server=192.168.6.11..14;
Port=8563;
UID=sys;
PWD=exasol;
Schema=sys");
		}

		public override string ToString()
		{
			base.ConnectionString = ConnStrBuilder.ConnectionString;
			return ConnStrBuilder.ConnectionString;
		}

		public override void Init(string conStr)
		{
			ConnStrBuilder.ConnectionString = conStr;
		}
	}
}
