namespace Cymevio.Database.Query.Editor
{
	public class LinqToDatasetControl : Cymevio.Scripting.Editor.BaseNetScriptWorkControl
	{

		public override void BeginEditorInit()
		{
    		this.FileFilter = "LINQ to Dataset (*.cs)|*.cs";
			this.FileExtension = ".cs";
			this.ScriptName = "CSharp";
			this.ScriptExtension = ".cs";
			InitLanguage(Cymevio.Language.Framework.Language.CSharp);
			InitScriptEngine(Cymevio.Database.Query.Engine.Linq.ScriptEngineType.LinqToDataSet, Cymevio.Database.Query.Engine.Linq.ScriptLanguage.CSharp, true);
			this.btnGenerate.Visible = false;
		}

		public override void EndEditorInit()
		{
			SetContent(this.lingEngine.AllCode(this.demo));
		}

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
    for(int i=0;i<100;i++){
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
	}
}
