/*
 * Picks a source builder by language, compiles user code and runs it. The constructor caches the
 * builder's header, footer and full text. ExecuteCode records the provider, calls CompileAssembly
 * and, only when no errors come back, InvokeExecute. backWorker_DoWork runs DoInit and then
 * GenerateTempAssembly on the background worker.
 */
#region

using System.Collections.Generic;
using Cymevio.Scripting.Engine.Net.Builder;
using System.ComponentModel;
using DevComponents.DotNetBar;
using Cymevio.Database.Provider;
using System.CodeDom.Compiler;




#endregion

namespace Cymevio.Database.Query.Engine.Linq
{
    public class CommonScriptManager : BaseScriptManager
    {
        private readonly int header = 26;

        public CommonScriptManager(ScriptLanguage lang)
        {
            this.lang = lang;
            // GetScriptBuilder is virtual and runs inside this constructor, so an override
            // executes before the derived constructor's body. For any language other than the
            // three handled it returns null, and the next line throws.
            this.scriptBuilder = GetScriptBuilder();
            this.HeaderCode = this.scriptBuilder.GetHeaderCode();
            this.FooterCode = this.scriptBuilder.GetFooterCode();
            this.FullCode = this.scriptBuilder.ToString();
        }
        public virtual BaseScriptBuilder GetScriptBuilder()
        {
            BaseScriptBuilder baseScriptBuilder=null;
            if (lang == ScriptLanguage.CSharp)
            {
                baseScriptBuilder = new CSharpCommonQueryBuilder();
            }
            else if (lang == ScriptLanguage.FSharp)
            {
                baseScriptBuilder = new FSharpCommonQueryBuilder();
            }
            else if (lang == ScriptLanguage.VBNet)
            {
                baseScriptBuilder = new VBNetCommonScriptBuilder();
            }
            return baseScriptBuilder;
        }


        protected override void backWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The argument must be a ThreadInfo; any other object makes param null, and the next
            // use throws.
            ThreadInfo param = e.Argument as ThreadInfo;
            backWorker.ReportProgress(10, "Initializing " + lang + " Scripting Engine...");

            string msg = DoInit(param.provider, param.lang, param.AssPath, param.appPath);

            GenerateTempAssembly(param.AssPath);
            backWorker.ReportProgress(80, msg);

            // Cancellation is checked only after all the work is done. e.Result is still set, but
            // BackgroundWorker throws if a completed handler reads Result of a cancelled run.
            if (backWorker.CancellationPending)
            {
                e.Cancel = true;
            }

            e.Result = "Initializing is finished.";
        }
        public override ExecuteResultData ExecuteCode(DatabaseProvider provider, string code)
        {
            this.provider = provider;
            ExecuteResultData executeResult = new ExecuteResultData();
            List<string> sourceFiles = new List<string>();

            List<CompilerErrorData> errors = CompileAssembly(sourceFiles, code, header);
            executeResult.Errors = errors;

            // On compile errors only Errors is filled and Message stays empty; otherwise Message
            // holds any execution error text.
            if (errors.Count > 0) return executeResult;
            var args = new List<object> { this };
            executeResult.Message = InvokeExecute(args);           
            return executeResult;
        }


        public virtual void GenerateTempAssembly(string tempAssFile)
        {
            CompilerParameters param = new CompilerParameters();
            param.CompilerOptions = @"/target:library";
            param.GenerateExecutable = false;
            param.GenerateInMemory = false;
            param.IncludeDebugInformation = false;

            param.OutputAssembly = tempAssFile;
           List<string> assList = InitAssemblies(null, "");
            foreach (var ass in assList)
            {
                param.ReferencedAssemblies.Add(ass);
            }

            // The list stays empty, so the compiler receives no source text, only the references
            // and the output path.
            List<string> sourceFiles = new List<string>();
            if (compiler == null) return;
            CompilerResults results = compiler.CompileAssemblyFromSource(param, sourceFiles.ToArray());

            // AssemblyPath is set even when results report errors, while the early return above
            // leaves it unchanged.
            AssemblyPath = param.OutputAssembly;
        }

    }
}
