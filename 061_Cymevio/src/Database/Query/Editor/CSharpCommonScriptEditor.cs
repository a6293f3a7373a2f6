/*
 * Sets up an editor for general C# scripts. BeginEditorInit loads a short sample that calls Output
 * and selects the CSharpCommon engine. EndEditorInit then replaces the editor text with that
 * sample run through lingEngine.AllCode.
 */
using Cymevio.Database.Shared.Win.Editor;
using System.Windows.Forms;
using System.ComponentModel;

using Cymevio.Database.Provider;
using Cymevio.Scripting.Editor;
using Cymevio.Database.Shared.Win;
using es = Cymevio.Scripting.Editor;
using Cymevio.Database.Query.Engine;

using Cymevio.Database.Query.Engine.Linq;

namespace Cymevio.Database.Query.Editor
{
    /// <summary>
    /// The user query editor :)
    /// </summary>
    public class CSharpCommonScriptEditor : BaseLinqQueryControl
    {


        private string defText =
@"string str=""Hello World"";
Output(str, ""Merhaba Dünya"");

int x=10;
Output(x);
";

      

        public override void BeginEditorInit()
        {            
            SetContent(defText);
            ScriptName = "CSharp";
            ScriptExtension = "cs";
            InitLanguage(Cymevio.Database.Shared.Win.Editor.QueryEditorType.CustomQueryScriptEditor);
            InitScriptEngine(ScriptEngineType.CSharpCommon, ScriptLanguage.CSharp, true);
            
        }

        

       
        public override void EndEditorInit()
        {
            // Uses defText and not the editor's current text, so whatever the editor held before
            // this call is replaced.
            SetContent(lingEngine.AllCode(defText));
        }
    }
}
