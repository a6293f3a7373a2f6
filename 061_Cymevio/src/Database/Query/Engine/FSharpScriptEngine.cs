/*
 * Compiles F# script text in memory with the F# CodeDOM provider and runs it through reflection.
 * CompileAssembly builds a library and, on success, stores the assembly, the
 * Cymevio.Scripting+ScriptEngine type and an instance of that type. InvokeExecute later calls Main
 * on that stored instance. ExecuteCode is the inherited CommonScriptManager flow, which calls
 * these two overrides in that order, so InvokeExecute depends on an earlier successful compile.
 */
using System;
using Cymevio.Scripting.Engine.Net.Builder;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.FSharp.Compiler.CodeDom;
using Cymevio.Database.Query.Engine;
using Cymevio.Database.Query.Engine.Linq;
using Cymevio.Database.Provider;
using System.CodeDom.Compiler;
using System.Reflection;

namespace Cymevio.Database.Query.Engine
{
    public class FSharpScriptEngine : CommonScriptManager
    {
        /// <summary>
        /// Only a successful CompileAssembly sets this field, and InvokeExecute reads it to find
        /// Main.
        /// </summary>
        private Type evaluatorType;
        private ScriptLanguage slang;
        private bool fullScript;
       
        public FSharpScriptEngine(ScriptLanguage slang)
            : base(slang)
        {
            this.slang = slang;
        }
        public override bool FullScript
        {
            get { return this.fullScript; }
            set { this.fullScript = value; }
        }
        public override CodeDomProvider GetCodeProvider()
        {
            return new FSharpCodeProvider();
        }

        public override List<CompilerErrorData> CompileAssembly(List<string> sourceFiles, string code, int header)
        {
            // The incoming value is overwritten, so GetErrors always receives 0 here.
            header = 0;
            FSharpCodeProvider fsharp = new FSharpCodeProvider();
            CompilerParameters param = new CompilerParameters();
            try
            {
                param.CompilerOptions = @"/target:library /platform:x86 /optimize";
                param.GenerateInMemory = true;
                param.GenerateExecutable = false;
                param.IncludeDebugInformation = false;
                List<string> assList = InitAssemblies(null, appPath);
                foreach (string ass in assList)
                {
                    // Cancellation only stops adding references; compilation still runs with the
                    // references added so far.
                    if (backWorker != null && backWorker.CancellationPending)
                        break;
                    param.ReferencedAssemblies.Add(ass);
                }
                int tabs = 4;
                string strNewTab = new String(' ', tabs);
                // F# light syntax does not accept tab characters, so each tab becomes four spaces.
                // A line indented with one tab therefore starts at column 4.
                string newstr = code.Replace("\t", strNewTab);
                // The caller's list is emptied and refilled with only this source string, which
                // CompileAssemblyFromSource treats as source text rather than a path.
                sourceFiles.Clear();
                sourceFiles.Add(newstr);
                CompilerResults results = fsharp.CompileAssemblyFromSource(param, sourceFiles.ToArray());
                var errors = new List<CompilerErrorData>(results.Errors.Count);
                // On errors the assembly, type and instance from an earlier successful compile
                // stay in place.
                if (results.Errors.HasErrors)
                {
                    errors = GetErrors(results, header);
                }
                else
                {
                    var args = new List<object> { this, provider };
                    this.assembly = results.CompiledAssembly;
                    // The "+" is nested-type syntax, so the F# source must declare ScriptEngine
                    // inside the Cymevio.Scripting module. If it is not found, GetType returns
                    // null and CreateInstance throws out of this method.
                    this.evaluatorType = this.assembly.GetType("Cymevio.Scripting+ScriptEngine");
                    this.linqEngine = Activator.CreateInstance(evaluatorType);
                }
                return errors;
            }
            finally
            {
                fsharp.Dispose();
                param = null;
            }
        }
        public override string InvokeExecute(List<object> codeParams)
        {
            string msg = string.Empty;
            try
            {
                // Main receives the list items as its arguments, and its return value is
                // discarded. If no compile has succeeded, evaluatorType is null and the resulting
                // exception is caught below.
                evaluatorType.InvokeMember("Main", BindingFlags.InvokeMethod, null, this.linqEngine, codeParams.ToArray());
            }
            catch (Exception ex)
            {
                // Reflection wraps exceptions thrown inside Main. Their text becomes the return
                // value, while a successful run returns an empty string.
                msg = GetExceptionMessage(ex);
            }
            return msg;
        }
        public override ExecuteResultData ExecuteCode(DatabaseProvider provider, string code)
        {
            return base.ExecuteCode(provider, code);
        }
        /// <summary>
        /// This override does nothing, so background initialization neither writes a file nor sets
        /// AssemblyPath for this engine.
        /// </summary>
        public override void GenerateTempAssembly(string assPath)
        {
        }

        public override void AddCustomAssemblies(ref List<string> assList)
        {
            assList.Add("System.Windows.Forms.DataVisualization.dll");
            assList.Add("Cymevio.Language.Extensions.dll");
            Cymevio.Scripting.Extensions.ObjectShredder<CSharpQueryBuilder> shredder;
            System.Windows.Forms.DataVisualization.Charting.Chart chart;
        }
    }
}
