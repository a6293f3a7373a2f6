namespace Cymevio.Database.Query.Editor
{
	public class CSharpBaseScriptEditor : Cymevio.Scripting.Editor.BaseNetScriptWorkControl
	{

		#region Code

		private readonly string defText =
			@"string str=""Hello World"";
Output(str, ""Merhaba Dünya"");

int x=10;
Output(x);
";

		public override void BeginEditorInit()
		{
			SetContent(this.defText);

			this.ScriptName = "CSharp";
			this.ScriptExtension = ".cs";
			InitLanguage(Cymevio.Language.Framework.Language.CSharp);
			InitScriptEngine(Cymevio.Database.Query.Engine.Linq.ScriptEngineType.CSharpCommon, Cymevio.Database.Query.Engine.Linq.ScriptLanguage.CSharp, true);
		}

		public override void EndEditorInit()
		{
			SetContent(this.lingEngine.AllCode(this.defText));
		}

		
		#endregion
	}
}
