/*
 * Sets up a script work control for F# scripts: BeginEditorInit sets the file filter, script name
 * and extensions, selects the F# language and the FSharpCommon engine, then loads the engine's
 * full code into the editor.
 */
namespace Cymevio.Database.Query.Editor
{
    using Language = Cymevio.Language.Framework.Language;
    using Cymevio.Language.Framework;
    using Cymevio.Scripting.Editor;
    using Cymevio.Database.Query.Engine.Linq;

    public class FSharpEditor:BaseNetScriptWorkControl
    {
        private string  sample= @"          let x = 10
            let mutable Result = Double.NaN
            Result <- Math.Sqrt(5.0)

            let helloworld =  ""Hello World -> Merhaba Dünya"" 
            iout.Output(""Hello"", helloworld )
            MessageBox.Show(helloworld)
";
        public override void BeginEditorInit()
        {
            FileFilter = "F# Script (*.fsscript)|*.fsscript";
            ScriptName = "FSharp";
            ScriptExtension = "fsscript";
            FileExtension = ".fsscript";
            InitLanguage(Language.FSharp);
            InitScriptEngine(ScriptEngineType.FSharpCommon, ScriptLanguage.FSharp,
                             true);
            // This runs after InitScriptEngine, so the content comes from lingEngine once the F#
            // engine is set up.
            SetContent(lingEngine.FullCode);
        }
    }
}
