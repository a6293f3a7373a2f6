/*
 * Sets up a query editor for C# scripts that drive R, with a sample script as its starting
 * content. BeginEditorInit configures the file dialog, script naming and a C# R script engine, and
 * hides the generate button. EndEditorInit fills the editor with the demo script after passing it
 * through lingEngine.AllCode. It then hands the engine the disk paths of two specific
 * already-loaded assemblies as external references. Those paths are collected into a static list
 * that every instance of the control shares.
 */
using Cymevio.Common.Framework;
using Cymevio.Database.Query.Engine.Linq;
using Cymevio.Database.Shared.Win.Editor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

namespace Cymevio.Database.Query.Editor {
    public class RQueryControl : BaseLinqQueryControl {

        public override void BeginEditorInit() {
            FileFilter = "C# R Script (*.cs)|*.cs";
            FileExtension = ".cs";
            ScriptName = "CSharp R";
            ScriptExtension = "cs";
            InitLanguage(QueryEditorType.Linq);
            InitScriptEngine(ScriptEngineType.CSharpR, ScriptLanguage.CSharp, true);
            btnGenerate.Visible = false;
        }

        public override void EndEditorInit() {
            SetContent(lingEngine.AllCode(demo));
            // The scan runs only while the shared list is empty: once a match is found, later
            // instances reuse it, and assemblies loaded afterwards are never added. If neither
            // assembly is loaded, the list stays empty and the scan repeats next time.
            if (assListFull.Count == 0) {
                List<string> filter = new List<string>();
                filter.Add("R.NET.dll");
                filter.Add("Cymevio.Language.Extensions.dll");
                var allmyass = AppDomain.CurrentDomain.GetAssemblies();
                foreach (var ass in allmyass) {
                    try {
                        // Location is empty for assemblies loaded from memory, so those are
                        // skipped.
                        var location = ass.Location;
                        if (!String.IsNullOrEmpty(location)) {
                            // Only the file name is compared, exactly and case-sensitively, so
                            // "C:\bin\R.NET.dll" gives "R.NET.dll", which matches.
                            var item = Path.GetFileName(location);
                            if (filter.Contains(item)) assListFull.Add(location);//Only R and LinqExtensions are used!
                        }
                    }
                    catch (NotSupportedException ex) {
                        //May crash when loading a dynamic /emit assembly, swallowing ok!
                    }
                }
            }
            // Runs on every call, including when the cached list is reused.
            AddExternalReferences(assListFull.ToArray());
        }

        static List<string> assListFull = new List<string>();

        /// <summary>
        /// The sample relies on Query, Output, iout and engine being available in the script's
        /// context.
        /// </summary>
        private string demo = @"
    //The following example shows a R+SQL+LINQ combination for R Scripting.
    //Step 1: Query the data using SQL
    DataSet ds = Query(""select Freight from Orders"");
    DataTable orders = ds.Tables[0];//get the first table

    //Step 2:Linq to DataSet
    var query = from order in orders.AsEnumerable()
    select order.Field<decimal>(""Freight"");
    List<double> freights = query.Convert();
    Output(""freights"",query);

    //Step 3: .NET Framework array to R vector.

    iout.StartPlot(500,400);
    NumericVector group1 = engine.CreateNumericVector(freights);
    engine.SetSymbol(""freights"", group1);
    engine.Evaluate(""plot(freights, type='o', col='blue')"");
    engine.Evaluate(""title(main='Freights', col.main='red', font.main=8)"");
    iout.VisualizePlot(""Freights"");

    // Direct parsing from R script.
    NumericVector group2 = engine.Evaluate(""group2 <- c(29.89, 29.93, 29.72, 29.98, 30.02, 29.98)"").AsNumeric();

    // Test difference of mean (Student's t-test) and get the P-value.
    GenericVector testResult = engine.Evaluate(""t.test(freights, group2)"").AsList();
    double p = testResult[""p.value""].AsNumeric().First();

    // Output the Results: the p value...
    Output(""P-value"", string.Format(""P-value = {0:0.000}"", p));

    iout.StartPlot(500,400);
    StringBuilder plotcmd = new StringBuilder();
    plotcmd.Append(@""z <-(matrix(c(1:10, 2 * 1:10, 3 * 1:10, 4 * 1:10, 5 * 1:10, 6 * 1:10, 7 * 1:10,  8 * 1:10, 9 * 1:10, 10 * 1:10), 10, 10));"");
    plotcmd.Append(@""persp(z, theta= -40, phi= 10, col='red', shade= 1.5, ticktype='detailed')"");
    engine.Evaluate(plotcmd.ToString());
    iout.VisualizePlot(""3D Plot"");
";

    }
}
