/*
 * Configures a VB.Net LINQ to Entity Framework editor on the shared LINQ query control, with its
 * own file filter, extension, starting text and engine. All setup happens in BeginEditorInit,
 * which places the starting text before the language and engine are set.
 */
using Cymevio.Database.Query.Engine.Linq;
using Cymevio.Database.Shared.Win.Editor;
using System;


namespace Cymevio.Database.Query.Editor
{
    public class VBNetLinqToEFQueryControl : BaseLinqQueryControl
    {
        string qtext = "//The following example shows a LINQ to Entity Framework query. Use 'db' or 'context' keyword to access database entities." + Environment.NewLine +
                       "//var result = from myorder in db.Orders" + Environment.NewLine +
                       "//select myorder;" + Environment.NewLine +
                       "//Output the results" + Environment.NewLine +
                       "//Output(result, \"My Output\");";
        public VBNetLinqToEFQueryControl()
            : base()
        {

        }

        public override void BeginEditorInit()
        {
            // Description and pattern are separated by '|', the form Windows Forms file dialogs
            // take for filters.
            this.FileFilter = "VB.Net LINQ to EF (*.vbnlefscript)|*.vbnlefscript";
            this.FileExtension = "*.vbnlefscript";
            this.ScriptName = "VB.Net";
            this.ScriptExtension = "vbnlefscript";
            this.SetContent(qtext);
            this.InitLanguage(QueryEditorType.EditorOnly);
            this.InitScriptEngine(ScriptEngineType.LinqToEF, ScriptLanguage.VBNet, true);
        }
    }
}
