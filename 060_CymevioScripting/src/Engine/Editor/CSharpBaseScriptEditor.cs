/*
 * Sets up a C# script editor that opens with sample code. It configures the script name and ".cs"
 * extension, then the language and the CSharpCommon script engine.
 */
using System;
using System.Windows.Forms;
using Cymevio.Scripting.Editor;
using Cymevio.Scripting.Framework;

namespace Cymevio.Scripting.Engine.Editor
{
	using Language = Cymevio.Language.Framework.Language;
	public class CSharpBaseScriptEditor : BaseNetScriptWorkControl
	{
		readonly string defText = "string str=\"Hello World\";\r\nOutput(str, \"Merhaba Dünya\");\r\n\r\nint x=10;\r\nOutput(x);\r\n";

		public override void BeginEditorInit()
		{
            SetContent(defText);
			ScriptName = "CSharp";
			ScriptExtension = ".cs";

			InitLanguage(Language.BaseCShartp);
			// Passes the base class's DbProvider with the language, so scripts run against the
			// editor's current database provider.
			InitScriptEngine(ScriptEngineType.CSharpCommon, Language.BaseCShartp, base.DbProvider, true);
		}

		public override void EndEditorInit()
		{
		}
    }
}
