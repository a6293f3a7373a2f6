/*
 * Manages LINQ over DataSet scripts. For C# it replaces the builder chosen by the base constructor
 * with CSharpLinqToDSXQueryBuilder, and AllCode feeds user code through whichever builder is held.
 * Execution and background initialization follow the base steps, except that 0 is passed as the
 * header, DoInit's message is not reported, and GenerateTempAssembly expects compiler to be set.
 */
using System.Collections.Generic;
using Cymevio.Scripting.Engine.Net.Builder;
using System.ComponentModel;

using Cymevio.Database.Provider;
using System.CodeDom.Compiler;
using Cymevio.Database.Query.Engine.Linq;


namespace Cymevio.Database.Query.Engine.Linq
{
    public class LinqToDataSetManager : CommonScriptManager
    {
        public LinqToDataSetManager(ScriptLanguage lang)
            : base(lang)
        {
            if(lang == ScriptLanguage.CSharp)
            {
                // FullCode is not refreshed here, so it still holds text from the builder the base
                // constructor picked. Other languages keep that builder for header, footer and
                // AllCode.
                scriptBuilder = new CSharpLinqToDSXQueryBuilder();                
                this.HeaderCode = scriptBuilder.GetHeaderCode();
                FooterCode = scriptBuilder.GetFooterCode();
            }
            InitBackWorker();
        }
        public override string AllCode(string code)
        {
            // The code is stored in the shared builder and remains there until the next call
            // replaces it.
            scriptBuilder.SetQuery(code);
            return scriptBuilder.ToString();
        }
        protected override void backWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var param = e.Argument as ThreadInfo;
            backWorker.ReportProgress(10, "Initializing  Scripting Engine...");
            // The message returned by DoInit is dropped, so progress goes from 10 straight to
            // completion.
            this.DoInit(param.provider, param.lang, param.AssPath, param.appPath);
            GenerateTempAssembly(param.AssPath);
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

            List<CompilerErrorData> errors = CompileAssembly(sourceFiles, code, 0);
            executeResult.Errors = errors;

            if (errors.Count > 0) return executeResult;
            var args = new List<object> { this };
            executeResult.Message = InvokeExecute(args);           
            return executeResult;
        }
        public override void GenerateTempAssembly(string tempAssFile)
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

            List<string> sourceFiles = new List<string>();

            // compiler must be non-null here; a null value throws instead of returning early as
            // the base version does.
            CompilerResults results = compiler.CompileAssemblyFromSource(param, sourceFiles.ToArray());

            AssemblyPath = param.OutputAssembly;
        }

    }
}
