/*
 * Creates a new LINQ script document whose body is pre-filled with a sample that builds a
 * DataTable and then queries it with LINQ to DataSet. The sample text goes through a query
 * builder, and the text the builder produces becomes the file data. Each new instance takes the
 * next numbered name.
 */
namespace Cymevio.Database.Main
{
    using Cymevio.Common.Data;
    using Cymevio.Database.Query.Engine.Linq;
    using Cymevio.Scripting.Engine.Net.Builder;

    public class LinqScriptFile : FileInfoData
    {
        private readonly string demo = "\r\n    //The following example shows a SQL + LINQ combination.\r\n    //Step 1: Query the data using SQL\r\n    DataSet ds = new DataSet();//or query it like: Query(\"select Freight from Orders\");\r\n    DataTable orders =  new DataTable();// ds.Tables[0];//get the first table\r\n\tds.Tables.Add(orders);\r\n\tDataColumn colId = new DataColumn(\"Id\", typeof(int));\r\n\torders.Columns.Add(colId);\r\n\tDataColumn colFre = new DataColumn(\"Freight\", typeof(decimal));\r\n\torders.Columns.Add(colFre);\r\n    for(int i=0;i<100;i++){\r\n\t    DataRow row = orders.NewRow();\r\n\t    row[0] =1*i;\r\n\t    row[1] =10.45*i;\r\n\t    orders.Rows.Add(row);\r\n    }\r\n\r\n    //Step 2: Query the data using LINQ to Dataset\r\n    var query = from order in orders.AsEnumerable()\r\n    select order.Field<decimal>(\"Freight\");\r\n    Output(query);\r\n";
        /// <summary>
        /// The counter is static, so it is shared by every LinqScriptFile in the process and is
        /// never reset. MongoLinqScriptFile keeps a separate counter.
        /// </summary>
        public static int NameCounter = 1;

        public LinqScriptFile()
        {
            // The first instance is named Linq1 and the counter moves to 2, so the next instance
            // is named Linq2.
            base.Name = "Linq" + NameCounter;
            NameCounter++;
            CSharpLinqToDSXQueryBuilder builder1 = new CSharpLinqToDSXQueryBuilder();
            // The demo is passed to the builder as the query body, and ToString returns the full
            // script text that is stored.
            builder1.SetQuery(this.demo);
            base.FileData = builder1.ToString();
        }
    }
}
