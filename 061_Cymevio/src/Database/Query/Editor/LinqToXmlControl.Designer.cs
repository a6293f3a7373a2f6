namespace Cymevio.Database.Query.Editor
{
	public class LinqToXmlControl : Cymevio.Scripting.Editor.BaseNetScriptWorkControl
	{

		public override void BeginEditorInit()
		{
			this.FileFilter = "C# LINQ to Dataset (*.cs)|*.cs";
			this.FileExtension = ".cs";
			this.ScriptName = "CSharp";
			this.ScriptExtension = "cs";
			InitLanguage(Cymevio.Language.Framework.Language.CSharp);
			InitScriptEngine(Cymevio.Database.Query.Engine.Linq.ScriptEngineType.LinqToXml, Cymevio.Database.Query.Engine.Linq.ScriptLanguage.CSharp, true);
			this.btnGenerate.Visible = false;
		}

		public override void EndEditorInit()
		{
			SetContent(this.lingEngine.AllCode(this.demo));
		}

		private readonly string demo = @"
    //The following example shows a XML + LINQ combination.

    XElement xelement = XElement.Load(provider.DataSource);
    IEnumerable<XElement> elements = xelement.Elements();

    // Read the entire XML
    foreach (var item in elements)
    {
        Output(item);
    }
 
";
	}
}
