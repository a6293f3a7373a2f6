/*
 * Sets up a VB.Net script editor on the shared LINQ query control. BeginEditorInit names the
 * script, chooses an editor-only language mode and the VBNetCommon engine, and EndEditorInit then
 * fills the editor with sample code passed through that engine.
 */
using Cymevio.Database.Query.Engine.Linq;
using System.Windows.Forms;
using Cymevio.Database.Shared.Win.Editor;
using System;

namespace Cymevio.Database.Query.Editor
{
    public class VBNetCommonScriptEditor : BaseLinqQueryControl
    {
        /// <summary>
        /// Sample VB statements; lines starting with an apostrophe are VB comments the user can
        /// enable.
        /// </summary>
        string defText = "  Dim str As String = \"My Output\"" + Environment.NewLine
                        + "    Output(str, \"Merhaba Dünya --> Hello World\")" + Environment.NewLine
                        + Environment.NewLine
                        + "    'Dim x As Integer = 10" + Environment.NewLine
                        + "    'Output(x)" + Environment.NewLine;

        public VBNetCommonScriptEditor()
            : base()
        {
        }

        public override void BeginEditorInit()
        {
            this.ScriptName = "VB.Net";
            this.ScriptExtension = "vb";
            this.InitLanguage(QueryEditorType.EditorOnly);
            this.InitScriptEngine(ScriptEngineType.VBNetCommon, ScriptLanguage.VBNet, true);
        }

        public override void EndEditorInit()
        {
            this.SetContent(this.lingEngine.AllCode(this.defText));
        }
    }
}
