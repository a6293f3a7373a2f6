/*
 * Configures a C# editor for LINQ to XML scripts. BeginEditorInit sets a *.cs filter and
 * extension, selects the C# language, starts the LinqToXml script engine with the database
 * provider, and hides the generate button. EndEditorInit adds no references or further setup.
 */
using System.Collections.Generic;
using Cymevio.Scripting.Editor;
using Cymevio.Scripting.Framework;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace Cymevio.Scripting.Engine.Editor
{
	using Language = Cymevio.Language.Framework.Language;
	public class LinqToXmlControl : BaseNetScriptWorkControl
	{
		
        private readonly string demo =
            @"
    //The following example shows a XML + LINQ combination.

    XElement xelement = XElement.Load(provider.DataSource);
    IEnumerable<XElement> elements = xelement.Elements();

    // Read the entire XML
    foreach (var item in elements)
    {
        Output(item);
    }
 
";

        public override void BeginEditorInit()
        {
            FileFilter = "C# LINQ to Dataset (*.cs)|*.cs";
            FileExtension = ".cs";
            ScriptName = "CSharp";
            // ScriptExtension is "cs" without the leading dot, while FileExtension keeps ".cs".
            ScriptExtension = "cs";
            InitLanguage(Language.CSharp);
            InitScriptEngine(ScriptEngineType.LinqToXml, Language.CSharp, DbProvider, true);
            btnGenerate.Visible = false;
        }

        public override void EndEditorInit()
        {

        }
	}
}
