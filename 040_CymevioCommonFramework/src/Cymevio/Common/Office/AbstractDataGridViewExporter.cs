using System;
using Cymevio.Common.Office.Excel;

namespace Cymevio.Common.Office
{
    /// <summary>
    /// Exports grid data to a new Microsoft Excel workbook through Excel's automation server.
    /// </summary>
    public abstract class AbstractDataGridViewExporter
    {
        /// <summary>
        /// True when Excel's automation server is registered on this machine.
        /// </summary>
        public static bool IsExcelInstalled
        {
            get
            {
                try
                {
                    return ExcelType != null;
                }
                catch (NotImplementedException)
                {
                    // Runtimes without COM (Mono) have no Excel.
                    return false;
                }
            }
        }

        protected static Type ExcelType
        {
            get { return Type.GetTypeFromProgID("Excel.Application"); }
        }

        public abstract Worksheet ToExcel();
    }
}
