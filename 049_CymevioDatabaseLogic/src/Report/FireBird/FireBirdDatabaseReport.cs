/*
 * Turns the single row of MON$DATABASE into a two-column Property and Value table, one row per
 * source column, so a wide row becomes a readable list. Unlike FireBirdReportHelper, it does no
 * type lookup on values.
 */
using System.Data;
using Cymevio.Database.Provider;


namespace Cymevio.Database.Logic.Report.FireBird
{
    public class FireBirdDatabaseReport : ReportData
    {
        #region constructor

        /// <summary>
        /// Default constructor
        /// </summary>
        public FireBirdDatabaseReport()
        {
            ReportName = "Database Report";
            Description = "Reports current connected database information";
        }

 

        #endregion

       

        #region GetReportDataSet

        /// <summary>
        /// Returns a DataSet for reporting.
        /// </summary>
        /// <param name="hintobj">Ignored</param>
        /// <returns>Returns the properties of the connected database</returns>
        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            var ds = new DataSet();

            // The provider returns the query result as a DataTable.
            var table = provider.ExecuteQuery("select * from MON$DATABASE");
            var transTable = Transformtable(table);
            ds.Tables.Add(transTable);

            return ds;
        }
        #endregion
        #region Transformtable
        private DataTable Transformtable(DataTable table)
        {
            // Only the first row is read, and an empty result throws here.
            var source=table.Rows[0];
            var dest=new DataTable(table.TableName);

            var namesCol = new DataColumn("Property", typeof(string));
            var  valCol = new DataColumn("Value", typeof(string));

            dest.Columns.Add(namesCol);
            dest.Columns.Add(valCol);
            
            // Example: a source column MON$PAGE_SIZE becomes a row whose Property is " PAGE_SIZE"
            // and whose Value is that column's text.
            foreach (DataColumn column in table.Columns)
            {
                var r=dest.NewRow();
                r[0]=ConvertProperty(column.ColumnName);
                r[1] = ConvertValue(source[column.ColumnName].ToString());
                dest.Rows.Add(r);   
            }
            return dest;
        }
        #endregion

        #region ConvertValue
        private string ConvertValue(string value)
        {
            // Returns the value unchanged.
            return value;
        }
        #endregion

        #region ConvertProperty
        private string ConvertProperty(string str)
        {
            // The prefix is replaced by a space and not trimmed, so each property name starts with
            // a space.
            return str.Replace("MON$", " ");
        }
        #endregion
    }
}
