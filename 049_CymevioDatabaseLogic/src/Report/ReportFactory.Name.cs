/*
 * Picks the report object for a report name and provider type. It returns null when the name is
 * unknown or the engine has no report of that kind.
 */
using System;
using Cymevio.Database.Provider;
using Cymevio.Database.Logic.Report.FireBird;
using Cymevio.Database.Logic.Report.MySql;
using Cymevio.Database.Logic.Report.Oracle;
using Cymevio.Database.Logic.Report.Postgre;
using Cymevio.Database.Logic.Report.SQLite;
using Cymevio.Database.Logic.Report.Mongo;
using Cymevio.Database.Logic.Report.SQLServer;

namespace Cymevio.Database.Logic.Report
{
    // Lookup by report name.
    public partial class ReportFactory
    {
        public static ReportData GetReport(ProviderType providerType, String reportName)
        {
            switch (reportName)
            {
                // Table reports exist for MySQL, SQLite, Firebird, PostgreSQL and SQL Server.
                case "Table":
                    if (providerType == ProviderType.MySql) return new MySqlTableReport();
                    else if (providerType == ProviderType.SQLite) return new SQLiteTableReport();
                    else if (providerType == ProviderType.FireBird) return new FireBirdTableReport();
                    else if (providerType == ProviderType.Postgre) return new PostgreTableReport();
                    else if (providerType == ProviderType.SQLServer) return new SQLServerTableReport();
                    // Any other provider falls out of the switch and gets null.
                    break;
                case "Database":
                    // Database reports cover Oracle but not PostgreSQL.
                    if (providerType == ProviderType.MySql) return new MySqlDatabaseReport();
                    else if (providerType == ProviderType.SQLite) return new SQLiteDatabaseReport();
                    else if (providerType == ProviderType.FireBird) return new FireBirdDatabaseReport();
                    else if (providerType == ProviderType.SQLServer) return new SQLServerDatabaseReport();
                    else if (providerType == ProviderType.Oracle) return new OracleDatabaseReport();
                    break;
                case "Collection":
                    // The Collection report does not depend on the provider type.
                    return new CollectionReport();
            }
            return null;
        }
    }
}
