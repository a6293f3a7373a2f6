namespace Cymevio.Database.Query.Editor
{
	public class LinqToEFControl : Cymevio.Scripting.Editor.BaseNetScriptWorkControl
	{
		public override void BeginEditorInit()
		{
			//Init Script Editor
			this.FileFilter = "C# LINQ to EF (*.lefcs)|*.lefcs";
			this.FileExtension = ".lefcs";
			this.ScriptName = "CSharp";
			this.ScriptExtension = ".lefcs";
			SetContent(this.qtext);
			InitLanguage(Cymevio.Language.Framework.Language.CSharp);
			InitScriptEngine(Cymevio.Database.Query.Engine.Linq.ScriptEngineType.LinqToEF, Cymevio.Database.Query.Engine.Linq.ScriptLanguage.CSharp, false);
		}

		public override void GenerateContext()
		{
			//Generate Context Classes
			SetContent(this.lingEngine.AllCode(this.qtext));
			base.GenerateContext();


			this.queryEngine.provider = base.provider;
			this.queryEngine.Init();
		}

		//Linq to EF
		private readonly string qtext = @"
    //The following example shows you a LINQ to EF 4 query.
    //Use 'db' keyword to access database entities.

    //Employee emp = new Employee();
	//emp.LastName =""Joe"";
	//emp.FirstName =""Doe"";
	//this.db.AddToEmployees(emp); //Add to Entities
	//this.db.SaveChanges();//Save to Database
    
    //var result = from myorder in db.Orders
    //select myorder;
    //Output(""Orders"", result); //Output the query result
";
	}
}
