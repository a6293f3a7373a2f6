/*
 * Builds the Firebird table report. It returns a DataSet with one table named "Table", holding the
 * RDB$RELATIONS row whose relation name equals hintobj as text. The name is passed as a parameter.
 * The command is disposed and the connection closed in the finally block, even when the query
 * throws.
 */
using System;
using System.Data;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.FireBird
{
    /// <summary>
    /// Shows the RDB$RELATIONS row of the table whose name is given in hintobj.
    /// </summary>
    public class FireBirdTableReport : ReportData
    {
        public FireBirdTableReport()
        {
            ReportName = "Table Report";
            Description = "Reports table information.";
        }

        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            var table = new DataTable("Table");
            IDbCommand command = provider.GetDbCommand("select * from RDB$RELATIONS where RDB$RELATION_NAME = @name");
            IDbDataParameter p = command.CreateParameter();
            p.ParameterName = "@name";
            // A null hintobj becomes an empty string, which yields no rows.
            p.Value = Convert.ToString(hintobj);
            command.Parameters.Add(p);
            try
            {
                provider.OpenConnection();
                using (IDataReader reader = command.ExecuteReader())
                    table.Load(reader);
            }
            finally
            {
                command.Dispose();
                provider.CloseConnection();
            }
            var ds = new DataSet();
            ds.Tables.Add(table);
            return ds;
        }
    }
}
