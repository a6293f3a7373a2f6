/*
 * Sets up a script editor control for F# queries over datasets. BeginEditorInit sets the .fs
 * open/save filter and extensions, switches syntax highlighting and the script engine to F#, and
 * hides the generate button. EndEditorInit adds no step of its own after that setup.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Cymevio.Database.Query.Editor
{
	public class FSharpLinqToDSEditor : Cymevio.Scripting.Editor.BaseNetScriptWorkControl
	{

		public override void BeginEditorInit()
		{
			this.FileFilter = "F# LINQ to Dataset(*.fs)|*.fs";
			this.ScriptName = "FSharp";
			this.ScriptExtension = "fs";
			this.FileExtension = ".fs";
			InitLanguage(Language.Framework.Language.FSharp);
			InitScriptEngine(Cymevio.Database.Query.Engine.Linq.ScriptEngineType.FSharpCommon, Cymevio.Database.Query.Engine.Linq.ScriptLanguage.FSharp, true);
			this.btnGenerate.Visible = false;
		}
    
		public override void EndEditorInit()
		{

		}
    
		private string sample = @"          
            let x = 10
            let mutable Result = Double.NaN
            Result <- Math.Sqrt(5.0)
            iout.Output(""Result"", Result )

            let helloworld =  ""Hello World -> Merhaba Dünya"" 
            iout.Output(""Hello"", helloworld )
            MessageBox.Show(helloworld)
";
	}
}
