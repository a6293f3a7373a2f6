/*
 * Sets up a script work control for C# LINQ-to-DataSet scripts. BeginEditorInit configures the .cs
 * files, the C# language and the LinqToDataSet engine, and hides the generate button.
 * EndEditorInit then fills the editor.
 */
namespace Cymevio.Database.Query.Editor
{
    using Language = Cymevio.Language.Framework.Language;
    using Cymevio.Language.Framework;
    using Cymevio.Scripting.Editor;
    using Cymevio.Database.Query.Engine.Linq;
    using DevComponents.DotNetBar;
    public class MapReduceControl : BaseNetScriptWorkControl
    {
        /// <summary>
        /// This is the demo script body. It runs SQL to fetch Freight from Orders, LINQ reads each
        /// row's Freight as a decimal, and Output receives the result.
        /// </summary>
        private readonly string demo = @"
    //The following example shows a SQL + LINQ combination.
    //Step 1: Query the data using SQL
    DataSet ds = Query(""select Freight from Orders"");
    DataTable orders = ds.Tables[0];//get the first table

    //Step 2: Query the data using LINQ to Dataset
    var query = from order in orders.AsEnumerable()
    select order.Field<decimal>(""Freight"");
    Output(query);
 
";
        public override void BeginEditorInit()
       {
           FileFilter = "C# LINQ to Dataset (*.cs)|*.cs";
           FileExtension = ".cs";
           ScriptName = "CSharp";
           ScriptExtension = "cs";
           InitLanguage(Language.CSharp);
           InitScriptEngine(ScriptEngineType.LinqToDataSet, ScriptLanguage.CSharp,
                            true);
            btnGenerate.Visible = false;
      }


        public override void EndEditorInit()
        {
            // The demo is wrapped by lingEngine.AllCode here, after BeginEditorInit has set up the
            // engine.
            SetContent(lingEngine.AllCode(demo));
        }
    }


}
