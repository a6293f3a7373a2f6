/*
 * Sets up an editor for LINQ to Entity Framework queries in C#. BeginEditorInit sets the file
 * filter and names, loads a commented sample and selects the LinqToEF engine. GenerateContext
 * later swaps in the sample passed through lingEngine.AllCode, runs the base step, then gives the
 * provider to queryEngine and initializes it.
 */
using Cymevio.Database.Shared.Win.Editor;
using System.Windows.Forms;
using System.ComponentModel;

using Cymevio.Database.Provider;
using Cymevio.Database.Shared.Win;
using se = Cymevio.Scripting.Editor;
using Cymevio.Database.Query.Engine;
using Cymevio.Database.Query.Engine.Linq;

namespace Cymevio.Database.Query.Editor
{
    /// <summary>
    /// The user query editor :)
    /// </summary>
    public class LinqToEFQueryControl : BaseLinqQueryControl
    {


        /// <summary>
        /// Every line of the sample is a comment, so it holds no query until the user writes one.
        /// </summary>
        private string qtext =
@"
    //The following example shows you a LINQ to EF 4 query. Use 'db' keyword to access database entities.
    //var result = from myorder in db.Orders
    //select myorder;
    //Output the results
    //Output(""My Output"", result);";



        public override void BeginEditorInit()
        {                       
            FileFilter = "C# LINQ to EF (*.cs)|*.cs";
            FileExtension = ".cs";
            ScriptName = "CSharp";
            ScriptExtension = "cs";


            SetContent(qtext);

            InitLanguage(Cymevio.Database.Shared.Win.Editor.QueryEditorType.CustomQueryScriptEditor);                       
            InitScriptEngine(ScriptEngineType.LinqToEF, ScriptLanguage.CSharp, false);
            
        }

        public override void GenerateContext()
        {
            SetContent(lingEngine.AllCode(qtext));
            base.GenerateContext();

            // The provider is assigned before Init, so Init works with the current connection.
            queryEngine.provider = provider;
            queryEngine.Init();
        }
    }
}
