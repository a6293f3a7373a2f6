/*
 * Sets up a C# script editor for LINQ queries against MongoDB. BeginEditorInit chooses *.cs files,
 * the C# language and the LinqToMongoDB engine with the database provider, and hides the generate
 * button. EndEditorInit scans loaded assemblies for the two MongoDB driver DLLs and adds their
 * file paths as script references. GenerateContext runs the base setup and then hands the provider
 * to the script engine. The found paths live in a static list shared by every instance, so the
 * scan only repeats while that list is still empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Cymevio.Database.Provider;
using Cymevio.Scripting.Editor;
using Cymevio.Scripting.Framework;
using DevComponents.DotNetBar;

namespace Cymevio.Scripting.Engine.Editor
{
    using Language = Cymevio.Language.Framework.Language;
    public class LinqToMongoDbControl : BaseNetScriptWorkControl
    {
        private readonly string qtext = @"  //Use #FileInclude command to add your entity class for LINQ queries or #DLLInclude to add your entity DLL.
    //Linq to MongoDB Help: http://docs.mongodb.org/ecosystem/tutorial/use-linq-queries-with-csharp-driver/
    //The following sample shows a LINQ to MongoDB query:
    
    //var collection = this.db.GetCollection<Employee>(""Employees""); 
    //var result = from emp in collection.AsQueryable<Employee>()
    //where emp.FirstName == ""Joe""
    //select emp;
    //Output(result);
";

        public override void BeginEditorInit()
        {
            FileFilter = "C# Script (*.cs)|*.cs";
            FileExtension = ".cs";
            ScriptName = "CSharp";
            ScriptExtension = ".cs";
            InitLanguage(Language.CSharp);
            // The final false argument differs from the true passed by the LINQ to XML editor for
            // the same parameter.
            InitScriptEngine(ScriptEngineType.LinqToMongoDB, Language.CSharp, DbProvider, false);

            btnGenerate.Visible = false;
        }

        /// <summary>
        /// Static, so once one instance has filled it, later instances reuse the same paths without
        /// rescanning.
        /// </summary>
        private static readonly List<string> assListFull = new List<string>();
        public override void EndEditorInit()
        {
            // Initialize the assemblies List Full Standard references
            if (assListFull.Count == 0)
            {
                var textFilesExtended = new List<string>();
                textFilesExtended.Add("MongoDB.Bson.dll");
                textFilesExtended.Add("MongoDB.Driver.dll");
                foreach (Assembly currentAssembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    // Dynamic assemblies have no file on disk; reading Location on them throws
                    // NotSupportedException, so they are skipped before that.
                    if (!currentAssembly.IsDynamic)
                    {
                        try
                        {
                            string assemblyLocation = currentAssembly.Location;
                            // Assemblies loaded from bytes report an empty Location and are passed
                            // over.
                            if (!string.IsNullOrEmpty(assemblyLocation))
                            {
                                string fileName = Path.GetFileName(assemblyLocation);
                                // Matches only the bare file name, and the comparison is exact and
                                // case-sensitive against the two listed names.
                                if (textFilesExtended.Contains(fileName))
                                {
                                    assListFull.Add(assemblyLocation);
                                }
                            }
                        }
                        catch (NotSupportedException)
                        {
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }

            // Runs on every call, even when the list is empty, in which case an empty array is
            // passed.
            AddExternalReferences(assListFull.ToArray());
        }

        public override void GenerateContext()
        {
            base.GenerateContext();
           
            // The base context is built first, then the engine receives the provider field.
            ScriptEngine.DbProvider = provider;

        }

        private void InitializeComponent()
        {
            SuspendLayout();
            //
            // btnGenerate
            //
            btnGenerate.Click += btnGenerate_Click;
            // 
            // LinqToMongoDBControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            Name = "LinqToMongoDBControl";
            ResumeLayout(false);

        }

        private void btnGenerate_Click(object sender, EventArgs e)
        {
        }
    }
}
