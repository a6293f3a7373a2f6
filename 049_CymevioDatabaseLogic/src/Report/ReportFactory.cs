/*
 * Chooses reports by database provider. GetReports builds the provider's collection of built-in
 * reports and marks each with the schema "Default". Unless the provider is MongoDB, it then
 * appends one MetaInfoReport for each metadata collection the provider lists, under "Information
 * Schema". The GetReport overloads return a single report: one creates any ReportData subtype from
 * a Type, one maps a report file-name prefix to embedded resource bytes, and two pick a per-object
 * report from the provider type and the object type, returning null when no pairing exists.
 */
using System;
using Cymevio.Database.Provider;
using Cymevio.Database.Objects;
using Cymevio.Database.Logic.Report.MySql;
using Cymevio.Database.Logic.Report.SQLite;
using Cymevio.Database.Logic.Report.Postgre;
using Cymevio.Database.Logic.Report.FireBird;
using Cymevio.Database.Logic.Report.Oracle;
using Cymevio.Database.Logic.Report.SQLServer;
using Cymevio.Database.Logic.Report.Mongo;

namespace Cymevio.Database.Logic.Report
{
    public partial class ReportFactory
    {
        /// <summary>
        /// The provider's ProviderType chooses the collection; the provider is also queried for its
        /// metadata collection names.
        /// </summary>
        public static ReportCollection GetReports(DatabaseProvider provider)
        {
            // This empty collection is kept for CodeStoreDB, DB2 and any type not listed, so for
            // those types it can only hold metadata reports.
            ReportCollection reports = new ReportCollection();
            switch (provider.ProviderType)
            {
                case ProviderType.MySql:
                    reports = new MySqlReportCollection();
                    break;
                case ProviderType.SQLite:
                    reports =new SQLiteReportCollection();
                    break;
                case ProviderType.Postgre:
                    reports =new PostgreReportCollection();
                    break;
                case ProviderType.FireBird:
                    reports =new FireBirdReportCollection();
                    break;
                case ProviderType.Oracle:
                    reports = new OracleReportCollection();
                    break;
                case ProviderType.SQLServer:
                    reports = new SQLServerReportCollection();
                    break;
                case ProviderType.MongoDB:
                    reports =new MongoReportCollection();
                    break;
                case ProviderType.CodeStoreDB:
                case ProviderType.DB2:
                    break;
            }

            // Runs before the metadata reports are added, so only the built-in reports get
            // "Default".
            foreach (DbObject dbo in reports)
            {
                dbo.Schema = "Default";
            }

            // The IsMetaReportsAdded flag is checked here and set after the loop, so a collection
            // whose flag is already set receives no further metadata reports.
            if (provider.ProviderType != ProviderType.MongoDB && !reports.IsMetaReportsAdded)
            {
                foreach (string name in provider.GetAvailableMetaInfos())
                {
                    // These two names are skipped, compared without regard to case; every other
                    // name becomes a report.
                    if (name.Equals("MetaDataCollections", StringComparison.OrdinalIgnoreCase) || name.Equals("DataSourceInformation", StringComparison.OrdinalIgnoreCase))
                        continue;

                    MetaInfoReport report = new MetaInfoReport();
                    // NuoDB uses a subclass; all other providers use the plain MetaInfoReport.
                    if (provider.ProviderType == ProviderType.NuoDB)
                        report = new NuoDbMetaInfoReport();

                    report.Schema = "Information Schema";
                    report.Description = "Reports all " + name.ToLowerInvariant() + ".";
                    report.ReportName = name;
                    // The metadata collection name is used as both the display name and the
                    // ReportKey.
                    report.ReportKey = name;
                   
                    reports.Add(report);
                    
                }
                reports.IsMetaReportsAdded = true;

            }
            return reports;
        }

        /// <summary>
        /// Activator.CreateInstance needs a public parameterless constructor and throws without
        /// one. The "as" cast yields null when the type is not a ReportData.
        /// </summary>
        public static ReportData GetReport(Type t)
        {
            return Activator.CreateInstance(t) as ReportData;
        }

        /// <summary>
        /// Matches by prefix in the order shown, so "ViewsReport.xyz" returns the ViewsReport
        /// resource. Any name matching none of the prefixes gets DatabaseDescription.
        /// </summary>
        public static byte[] GetReport(string reportFileName)
        {
            if (reportFileName.StartsWith("ViewsReport"))
                return Cymevio.Database.Logic.Resources.ViewsReport;
            else if (reportFileName.StartsWith("ProceduresReport"))
                return Cymevio.Database.Logic.Resources.ProceduresReport;
            else if (reportFileName.StartsWith("RelationsReport"))
                return Cymevio.Database.Logic.Resources.RelationsReport;
            else if (reportFileName.StartsWith("MongoDbDatabaseDescription"))
                return Cymevio.Database.Logic.Resources.MongoDbDatabaseDescription;
            else
                return Cymevio.Database.Logic.Resources.DatabaseDescription;
        }

        /// <summary>
        /// Passes a null DbObject to the three-argument overload.
        /// </summary>
        public static ReportData GetReport(ProviderType providerType, DbObjectType dbobjType)
        {
            return GetReport(providerType, dbobjType, null);
        }

        /// <summary>
        /// Returns null when the object type has no entry for the provider type. Table, Database
        /// and User reports depend on the provider type; a Collection report is the same for every
        /// provider type.
        /// </summary>
        public static ReportData GetReport(ProviderType providerType, DbObjectType dbobjType, DbObject dbo)
        {
            switch(dbobjType)
            {
                case DbObjectType.Table:
                    if (providerType== ProviderType.MySql)
                        return new MySqlTableReport();
                    else if (providerType == ProviderType.SQLite)
                        return new SQLiteTableReport();
                    else if (providerType == ProviderType.FireBird)
                        return new FireBirdTableReport();
                    else if (providerType == ProviderType.Postgre)
                        return new PostgreTableReport();
                    else if (providerType == ProviderType.SQLServer)
                        return new SQLServerTableReport();  
                    // A provider type not listed for Table leaves the switch here and reaches the
                    // final null return.
                    break;
                case DbObjectType.Database:
                    if (providerType == ProviderType.MySql)
                        return new MySqlDatabaseReport();
                    else if (providerType == ProviderType.SQLite)
                        return new SQLiteDatabaseReport();
                    else if (providerType == ProviderType.FireBird)
                        return new FireBirdDatabaseReport();

                    else if (providerType == ProviderType.SQLServer)
                        return new SQLServerDatabaseReport();  
                    else if (providerType == ProviderType.Oracle)
                        return new OracleDatabaseReport();   
                    // No Database report exists for Postgre, MongoDB or the others not listed, so
                    // they return null.
                    break;
                case DbObjectType.User:
                    if (providerType == ProviderType.Postgre)
                        return GetReport(typeof(PostgreUserReport));
                    else if (providerType == ProviderType.MySql)
                        return GetReport(typeof(MySQLUserReport));
                    else if (providerType == ProviderType.MongoDB)
                        return GetReport(typeof(MongoUserReport));   
                    // User reports are made through GetReport(Type), which needs a parameterless
                    // constructor.
                    break;
                // A CollectionReport is returned whatever the provider type.
                case DbObjectType.Collection:
                    return new CollectionReport();
            }
            return null;
        }
    }
}
