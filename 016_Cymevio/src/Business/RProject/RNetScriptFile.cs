/*
 * File data for a new C#-R script. Each instance takes a sequential name, and its content is the
 * demo body below wrapped by RCSharpScriptBuilder in its header, class and footer code.
 */
using System.Data;

using Cymevio.Common.Data;
using Cymevio.Database.Query.Engine.Linq.Builder;

namespace Cymevio.Business.RProject
{
    public class RNetScriptFile : FileInfoData
    {
        /// <summary>
        /// The counter is public and static, so it persists for the whole process and every
        /// instance shares it.
        /// </summary>
        public static int NameCounter = 1;
        /// <summary>
        /// This demo is placed inside Main. It builds a 100-row in-memory table with Id = i and
        /// Freight = 10.45*i, then passes a LINQ query over the Freight column to Output.
        /// </summary>
        private readonly string demo = @"
    //The following example shows a SQL + R combination.
    //Step 1: Query the data using SQL
    DataSet ds = new DataSet();//or query it like: Query(""select Freight from Orders"");
    DataTable orders =  new DataTable();// ds.Tables[0];//get the first table
	ds.Tables.Add(orders);
	DataColumn colId = new DataColumn(""Id"", typeof(int));
	orders.Columns.Add(colId);
	DataColumn colFre = new DataColumn(""Freight"", typeof(decimal));
	orders.Columns.Add(colFre);
    for(int i=0;i<100;i++){
	    DataRow row = orders.NewRow();
	    row[0] =1*i;
	    row[1] =10.45*i;
	    orders.Rows.Add(row);
    }

    //Step 2: Query the data using R to Dataset
    var query = from order in orders.AsEnumerable()
    select order.Field<decimal>(""Freight"");
    Output(query);
";

        public RNetScriptFile()
        {
            // The counter is read before it is incremented: with the counter at 3, this file is
            // named R3 and the counter is left at 4.
            this.Name = "R" + NameCounter.ToString();
            NameCounter++;

            var scriptbuilder = new RCSharpScriptBuilder();
            scriptbuilder.SetQuery(demo);
            this.FileData = scriptbuilder.ToString();
        }
    }
}
