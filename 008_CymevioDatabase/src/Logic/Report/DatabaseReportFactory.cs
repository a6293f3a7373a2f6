/*
 * Chooses and creates report objects for a database provider. GetReports builds a
 * provider-specific collection, or the generic one for Jet and providers not listed. It stamps
 * every report in it with the schema "Default", then appends one information-schema report per
 * metadata collection name the provider lists, guarded by the collection's IsMetaReportsAdded
 * flag. The GetReport overloads create a report from a type, map a layout file name to an embedded
 * resource by prefix, or pick a report for a provider and object type, returning null when none
 * fits.
 */
using System;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report {
    public class DatabaseReportFactory {

        public static ReportCollection GetReports(DatabaseProvider provider) {
            // Jet and any provider type without a case below keep this generic collection; every
            // other listed type replaces it with an instance of its own collection.
            ReportCollection reports = new ReportCollection();
            switch (provider.ProviderType) {
                case ProviderType.Postgre:
                    reports = new Cymevio.Database.Logic.Report.Postgre.PostgreReportCollection();
                    break;
                case ProviderType.MySql:
                    reports = new Cymevio.Database.Logic.Report.MySql.MySqlReportCollection();
                    break;
                case ProviderType.SQLite:
                    reports = new Cymevio.Database.Logic.Report.SQLite.SQLiteReportCollection();
                    break;
                case ProviderType.Jet:
                    break;
                case ProviderType.FireBird:
                    reports = new Cymevio.Database.Logic.Report.FireBird.FireBirdReportCollection();
                    break;
                case ProviderType.Oracle:
                    reports = new Cymevio.Database.Logic.Report.Oracle.OracleReportCollection();
                    break;
                case ProviderType.SQLServer:
                    reports = new Cymevio.Database.Logic.Report.SQLServer.SQLServerReportCollection();
                    break;
                case ProviderType.Mongo:
                    reports = new Cymevio.Database.Logic.Report.SQLite.MongoReportCollection();
                    break;
            }
            // This loop runs before the meta reports are appended, so they keep the "Information
            // Schema" schema set below instead of "Default".
            foreach (DbObject dbo in reports) {
                dbo.Schema = "Default";
            }
            // Meta reports are appended only while the collection has not yet received them, and
            // the flag is set once they are in.
            if (!reports.IsMetaReportsAdded) {
                var infoTables = provider.GetAvailableMetaInfos();
                foreach (string infoTab in infoTables) {
                    // MetaDataCollections and DataSourceInformation are skipped
                    // case-insensitively; every other name becomes a report.
                    if (infoTab.Equals("MetaDataCollections", StringComparison.OrdinalIgnoreCase) ||
                        (infoTab.Equals("DataSourceInformation", StringComparison.OrdinalIgnoreCase))) {
                        continue;
                    }
                    var metarep = new Cymevio.Database.Logic.Report.SQLServer.MetaInfoReport();
                    // NuoDB gets its own meta report type; because NuoDB has no case in the switch
                    // above, it also uses the generic collection.
                    if (provider.ProviderType == ProviderType.NuoDB) {
                        metarep = new Cymevio.Database.Logic.Report.SQLServer.NuoDbMetaInfoReport();
                    }
                    metarep.Schema = "Information Schema";
                    // For a name such as "Tables", this gives the description "Reports tables",
                    // and both Name and ReportKey become "Tables".
                    metarep.Description = "Reports " + infoTab.ToLowerInvariant();
                    metarep.Name = infoTab;
                    metarep.ReportKey = infoTab;
                    reports.Add(metarep);
                }
                reports.IsMetaReportsAdded = true;
            }
            return reports;
        }

        /// <summary>
        /// Activator needs a public parameterless constructor and throws if there is none; a type
        /// that is not a ReportData yields null through the as cast.
        /// </summary>
        public static ReportData GetReport(Type t) {
            return Activator.CreateInstance(t) as ReportData;
        }

        /// <summary>
        /// The prefix tests run in order and use culture-sensitive StartsWith. "ViewsReport.mrt"
        /// returns the ViewsReport resource, while "DatabaseDescription.mrt" or any unmatched name
        /// falls through to DatabaseDescription; a null name throws.
        /// </summary>
        public static byte[] GetReport(string reportFileName) {
            if (reportFileName.StartsWith("ViewsReport")) {
                return Cymevio.Database.Reporting.Properties.Resources.ViewsReport;
            }
            if (reportFileName.StartsWith("ProceduresReport")) {
                return Cymevio.Database.Reporting.Properties.Resources.ProceduresReport;
            }
            if (reportFileName.StartsWith("RelationsReport")) {
                return Cymevio.Database.Reporting.Properties.Resources.RelationsReport;
            }
            if (reportFileName.StartsWith("MongoDbDatabaseDescription")) {
                return Cymevio.Database.Reporting.Properties.Resources.MongoDbDatabaseDescription;
            }
            return Cymevio.Database.Reporting.Properties.Resources.DatabaseDescription;
        }

        public static ReportData GetReport(ProviderType providerType, DbObjectType dbobjType) {
            return GetReport(providerType, dbobjType, null);
        }

        /// <summary>
        /// The object type is first passed through DbObjectTypes.Canonical. A provider without a
        /// branch, such as Oracle for Table, gets null, while Collection returns a CollectionReport
        /// for any provider.
        /// </summary>
        public static ReportData GetReport(ProviderType providerType, DbObjectType dbobjType, DbObject dbo) {
            switch (DbObjectTypes.Canonical(dbobjType)) {
                case DbObjectType.Table:
                    if (providerType == ProviderType.MySql) {
                        return new Cymevio.Database.Logic.Report.MySql.MySqlTableReport();
                    }
                    if (providerType == ProviderType.SQLite) {
                        return new Cymevio.Database.Logic.Report.SQLite.SQLiteTableReport();
                    }
                    if (providerType == ProviderType.FireBird) {
                        return new Cymevio.Database.Logic.Report.FireBird.FireBirdTableReport();
                    }
                    if (providerType == ProviderType.Postgre) {
                        return new Cymevio.Database.Logic.Report.Postgre.PostgreTableReport();
                    }
                    if (providerType == ProviderType.SQLServer) {
                        return new Cymevio.Database.Logic.Report.SQLServer.SQLServerTableReport();
                    }
                    break;
                case DbObjectType.Database:
                    if (providerType == ProviderType.MySql) {
                        return new Cymevio.Database.Logic.Report.MySql.MySqlDatabaseReport();
                    }
                    if (providerType == ProviderType.SQLite) {
                        return new Cymevio.Database.Logic.Report.SQLite.SQLiteDatabaseReport();
                    }
                    if (providerType == ProviderType.FireBird) {
                        return new Cymevio.Database.Logic.Report.FireBird.FireBirdDatabaseReport();
                    }
                    if (providerType == ProviderType.SQLServer) {
                        return new Cymevio.Database.Logic.Report.SQLServer.SQLServerDatabaseReport();
                    }
                    if (providerType == ProviderType.Oracle) {
                        return new Cymevio.Database.Logic.Report.Oracle.OracleDatabaseReport();
                    }
                    break;
                case DbObjectType.User:
                    if (providerType == ProviderType.Postgre) {
                        // User reports are created through the reflection overload, so each needs
                        // a parameterless constructor.
                        return GetReport(typeof(MySql.PostgreUserReport));
                    } else if (providerType == ProviderType.MySql) {
                        return GetReport(typeof(MySql.MySQLUserReport));
                    } else if (providerType == ProviderType.Mongo) {
                        return GetReport(typeof(MySql.MongoUserReport));
                    }
                    break;
                case DbObjectType.Collection:
                    return new Mongo.CollectionReport();
            }
            return null;
        }
    }
}
