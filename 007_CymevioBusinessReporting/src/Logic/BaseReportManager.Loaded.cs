using System.Collections.Generic;
using System.Data;

using Stimulsoft.Report;

using Cymevio.Database.Objects;

namespace Cymevio.Business.Reporting.Logic
{
    public partial class BaseReportManager
    {
        /// <summary>
        /// The report the last LoadReport call loaded.
        /// </summary>
        internal StiReport report = null;

        public List<DbObject> GetTableList()
        {
            return GetTableList(report);
        }

        public void RegisterDataSetList(StiReport report, DataSet dataSetList, bool synchDS)
        {
            RegisterDataSet(report, dataSetList, synchDS);
        }
    }
}
