/*
 * Provides a C# script file that is named from a process-wide counter. Its content is a demo
 * snippet that fills a 100-row DataTable and queries it with LINQ to DataSet, passed through a
 * LINQ-to-DataSet query builder before storage.
 */
using Cymevio.Common;
using Cymevio.Common.Data;
using Cymevio.Database.Objects;
using Cymevio.Scripting.Engine.Net.Builder;
using System.Linq;

namespace Cymevio.Database.Main
{
	public class CSharpScriptFile : FileInfoData
	{
        /// <summary>
        /// Static and shared by all instances, so names count up across the whole process: CSharp1,
        /// CSharp2, and so on.
        /// </summary>
        public static int NameCounter = 1;

    private readonly string demo = @"
    //The following example shows a SQL + LINQ combination.
    //Step 1: Query the data using SQL
    DataSet ds = new DataSet();//or query it like: Query(""select Freight from Orders"");
    DataTable orders =  new DataTable();// ds.Tables[0];//get the first table
	ds.Tables.Add(orders);
	DataColumn colId = new DataColumn(""Id"", typeof(int));
	orders.Columns.Add(colId);
	DataColumn colFre = new DataColumn(""Freight"", typeof(decimal));
	orders.Columns.Add(colFre);
    for(int i=0;i<100;i++)
    {
	    DataRow row = orders.NewRow();
	    row[0] =1*i;
	    row[1] =10.45*i;
	    orders.Rows.Add(row);
    }

    //Step 2: Query the data using LINQ to Dataset
    var query = from order in orders.AsEnumerable()
    select order.Field<decimal>(""Freight"");
    Output(query);
";


        public CSharpScriptFile()
        {
            // For example, the first instance is named "CSharp1" and leaves the counter at 2.
            Name = "CSharp" + NameCounter.ToString();
            NameCounter++;
            CSharpLinqToDSXQueryBuilder qb = new CSharpLinqToDSXQueryBuilder();
            qb.SetQuery(demo);
            // FileData holds the builder's output for the demo, not the raw demo text.
            this.FileData = qb.ToString();

        }
    }
}
