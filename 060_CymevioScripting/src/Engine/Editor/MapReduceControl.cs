/*
 * Configures a C# script editor. BeginEditorInit sets a *.cs file filter labelled for LINQ to
 * Dataset, selects the C# language, starts the script engine with the MongoDB engine type and the
 * database provider, and hides the generate button. EndEditorInit adds no further setup.
 */
using Cymevio.Scripting.Editor;
using Cymevio.Scripting.Framework;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Cymevio.Database.Provider;
using ICSharpCode.AvalonEdit;

namespace Cymevio.Scripting.Engine.Editor
{
	using Language = Cymevio.Language.Framework.Language;
	public class MapReduceControl : BaseNetScriptWorkControl
	{
        private readonly string demo =
            @"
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
            // ScriptExtension is "cs" with no dot, while FileExtension is ".cs".
            ScriptExtension = "cs";
            InitLanguage(Language.CSharp);
            InitScriptEngine(ScriptEngineType.MongoDB, Language.CSharp, DbProvider, true);
            btnGenerate.Visible = false;
		}

		public override void EndEditorInit()
		{

		}
    }
}
