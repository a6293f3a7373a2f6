/*
 * Chooses report objects by provider type and report name. GetReports returns the prepared
 * collection for each listed provider. GetReport(Type) creates a report by reflection, and
 * GetReport(ProviderType, string) maps a name and provider to a concrete table, database or
 * collection report.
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
    public class ReportFactory
    {

        /// <summary>
        /// Any other provider type gets an empty ReportCollection rather than null, so callers can
        /// iterate the result directly.
        /// </summary>
        public static ReportCollection GetReports(ProviderType dialectType)
        {
            switch (dialectType)
            {
                case ProviderType.MySql:
                    return MySqlReportCollection.GetCollection();
                case ProviderType.SQLite:
                    return SQLiteReportCollection.GetCollection();
                case ProviderType.Postgre:
                    return PostgreReportCollection.GetCollection();
                case ProviderType.FireBird:
                    return FireBirdReportCollection.GetCollection();
                case ProviderType.Oracle:
                    return OracleReportCollection.GetCollection();
                case ProviderType.MsSql:
                    return SQLServerReportCollection.GetCollection();
                case ProviderType.Mongodb:
                    return MongoReportCollection.GetCollection();
                default:
                    return new ReportCollection();
            }
        }

        public static ReportData GetReport(Type t)
        {
            // The type needs a public parameterless constructor; a type that is not a ReportData
            // yields null through the as cast.
            return Activator.CreateInstance(t) as ReportData;
        }

        public static ReportData GetReport(ProviderType providerType, String reportName)
        {
            // Names are matched case-sensitively. An unknown name or an unsupported provider falls
            // through to null, for example "Table" for Oracle.
            switch (reportName)
            {
                case "Table":
                if (providerType == ProviderType.MySql) return new MySqlTableReport();
                else if (providerType == ProviderType.SQLite) return new SQLiteTableReport();
                else if (providerType == ProviderType.FireBird) return new FireBirdTableReport();
                else if (providerType == ProviderType.Postgre) return new PostgreTableReport();
                else if (providerType == ProviderType.MsSql) return new SQLServerTableReport();
                else break;
                // Database covers Oracle but not Postgre, the reverse of Table.
                case "Database":
                if (providerType == ProviderType.MySql) return new MySqlDatabaseReport();
                else if (providerType == ProviderType.SQLite) return new SQLiteDatabaseReport();
                else if (providerType == ProviderType.FireBird) return new FireBirdDatabaseReport();
                else if (providerType == ProviderType.MsSql) return new SQLServerDatabaseReport();
                else if (providerType == ProviderType.Oracle) return new OracleDatabaseReport();
                else break;
                // Collection ignores the provider type.
                case "Collection":
                return new CollectionReport();
            }

            return null;
        }
    }
}
