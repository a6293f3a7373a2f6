/*
 * Fills a one-table DataSet keyed by the ReportKey property. The base class asks the provider for
 * schema information, and the NuoDB subclass queries the system table of that name instead. In
 * both, the DataSet and its table are named ReportKey plus "Report".
 */
using System.Data;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.SQLServer
{
    public class MetaInfoReport : ReportData
    {
        public MetaInfoReport()
        {
            ReportName = "";
            Description = "";
        }

        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            // Example: a ReportKey of "Tables" gives a DataSet and table both named
            // "TablesReport".
            DataSet ds = new DataSet(this.ReportKey + "Report");
            DataTable tabList = provider.GetSchemaInfo(this.ReportKey);
            tabList.TableName = ds.DataSetName;
            ds.Tables.Add(tabList);
            return ds;
        }
      
    }

    public class NuoDbMetaInfoReport : MetaInfoReport
    {
        public NuoDbMetaInfoReport()
        {
            ReportName = "";
            Description = "";
        }

        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            DataSet ds = new DataSet(this.ReportKey + "Report");
            // ReportKey is appended to "system." as written, so it must be a valid table name in
            // that schema.
            DataTable tabList = provider.ExecuteQuery("select * from system."+ReportKey);
            tabList.TableName = ds.DataSetName;
            ds.Tables.Add(tabList);
            return ds;
        }

    }
}
