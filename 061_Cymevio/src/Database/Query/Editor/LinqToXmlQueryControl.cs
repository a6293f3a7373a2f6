/*
 * Sets up a C# script editor for LINQ to XML queries: BeginEditorInit sets file and script
 * options, then EndEditorInit loads a sample script.
 */
using Cymevio.Scripting.Editor;
using Cymevio.Database.Query.Engine.Linq;
using Cymevio.Database.Shared.Win.Editor;

namespace Cymevio.Database.Query.Editor
{
    public class LinqToXmlQueryControl : BaseScriptEditor
    {
        public override void BeginEditorInit()
        {
             FileFilter = "C# LINQ to Dataset (*.cs)|*.cs";
             FileExtension = "*.cs";

             ScriptName = "CSharp";
             ScriptExtension = "cs";
             InitLanguage(QueryEditorType.LinqToXml);
            
            InitScriptEngine(ScriptEngineType.LinqToXml, ScriptLanguage.CSharp, true);
            btnGenerate.Visible = false;
        }

        public override void EndEditorInit()
        {
            // The editor shows the result of lingEngine.AllCode applied to the snippet, not the
            // raw snippet.
            SetContent(lingEngine.AllCode(demo));
        }

        /// <summary>
        /// Sample body that loads provider.DataSource as XML and calls Output on each top-level
        /// element; it uses provider and Output without declaring them.
        /// </summary>
        private string demo = @"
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
