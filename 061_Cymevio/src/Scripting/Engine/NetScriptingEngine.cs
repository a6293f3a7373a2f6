/*
 * Compiles and runs a single script written in a .NET language, and builds a library assembly from
 * it. The constructor picks a script builder by language and keeps the builder's header, footer
 * and full code. _ExecuteScript compiles the code and fires each compile error as a result event,
 * stopping early if there are any. Otherwise it calls InvokeExecute once, wrapped in start and
 * finish total events. GenerateTempAssembly writes a library to disk and sets AssemblyPath only on
 * success.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Runtime;
using Cymevio.Database.Provider;
using Cymevio.Scripting.Engine.Net;
using Cymevio.Scripting.Engine.Net.Builder;
using Cymevio.Database.Query.Engine;
using Cymevio.Scripting.Framework;
using Cymevio.Database.Provider.Data.Query;
using Cymevio.Database.Objects;
using Cymevio.Database.Query;

namespace Cymevio.Scripting.Engine
{
    using Language = Cymevio.Language.Framework.Language;
    public class NetScriptingEngine : BaseNetScriptEngine
    {
        public override string Extension
        {
            get
            {
                return "cs";
            }
        }

        /// <summary>
        /// Always 0, and passed as the last argument of CompileAssembly.
        /// </summary>
        readonly int header = 0;

        public NetScriptingEngine(Language lang, DatabaseProvider provider )
        { 
            this.lang = lang;
            this.provider = provider;
            // The builder must exist before the next three lines read from it. GetScriptBuilder is
            // virtual and called here, so an override runs before any subclass constructor body.
            scriptBuilder = GetScriptBuilder();

            HeaderCode = scriptBuilder.GetHeaderCode();
            FooterCode = scriptBuilder.GetFooterCode();
            FullCode = scriptBuilder.ToString();
        }

        public virtual BaseScriptBuilder GetScriptBuilder()
        {
            BaseScriptBuilder netScriptBuilder = null;
            // Each of the three listed languages gets its own builder; any other Language value
            // falls back to BaseScriptBuilder(false).
            if (lang == Language.CSharp)
                netScriptBuilder = new Cymevio.Database.Query.Engine.Linq.CSharpCommonQueryBuilder();
            else if (lang == Language.FSharp)
                netScriptBuilder = new FSharpCommonQueryBuilder();
            else if (lang == Language.VBNet)
                netScriptBuilder = new VBNetCommonScriptBuilder();
            else
                netScriptBuilder = new BaseScriptBuilder(false);

            return netScriptBuilder;
        }

        protected override ExecuteResultData _ExecuteScript(DatabaseProvider provider, DataSet resultds, List<DataSet> dsList,
            Dictionary<string, String> paramsDic, string code, string[] scripts)
        {
            // The argument replaces the stored provider only when one is already stored, so an
            // engine built with a null provider keeps null.
            if(this.provider != null)
                this.provider = provider;

            ExecuteResultData result = new ExecuteResultData();
            result.QueryResult = new List<object>();
            List<string> errors = new List<string>();
            List<CompilerErrorData> errorDatas = CompileAssembly(errors, code, header);
            result.Errors = errorDatas;
            // Any compile error ends the run before execution. Each error is fired with elapsed
            // -1, no total events are fired, and QueryResult stays empty.
            if (errorDatas.Count > 0)
            {
                if (errorDatas.Count > 0)
                {
                    foreach (CompilerErrorData err in result.Errors)
                        FireQueryResult(QueryStatus.Error, counter, "", "", err, -1);
                }
                return result;
            }
            // The executed code receives the engine first and a parameter dictionary second; a
            // null paramsDic becomes an empty dictionary.
            List<Object> args = new List<Object>();
            args.Add(this);
            if (paramsDic != null)
                args.Add(paramsDic);
            else
                args.Add(new Dictionary<string, string>());

            cancelQuery = false;

            int noOfSuccess = 0;
            int noOfErrors = 0;

            FireTotalResult(QueryProcessStatus.Start, 1, 0, 0, "");

           
            counter = 0;

            try
            {
                object res = InvokeExecute(args);
                result.QueryResult.Add(res);
                if (result.Errors != null && result.Errors.Count > 0)
                {
                    foreach (CompilerErrorData err in result.Errors)
                        FireQueryResult(QueryStatus.Error, counter , code, "", err, -1);
                }
                // A Message other than the empty string is thrown, so the catch block reports and
                // counts it like a runtime failure.
                if (result.Message != string.Empty)
                    throw new Exception(result.Message);
                noOfSuccess++;
                counter++;
            }
            catch (Exception exp)
            {
                watch.Stop();
                // Only one level of wrapping is removed before the text is fired.
                var e = exp.InnerException != null ? exp.InnerException : exp;
                FireQueryResult(QueryStatus.Error, counter , "", e.ToString(), null, watch.ElapsedMilliseconds);
                noOfErrors++;
            }
            

            watch.Stop();
            // Totals always report one script, so exactly one of the two counts is 1.
            string msg = string.Format(SqlQueryInfo, 1, noOfSuccess, noOfErrors);
            FireTotalResult(QueryProcessStatus.Finished, 1, noOfSuccess, noOfErrors, msg);
            return result;
        }
        public override void GenerateTempAssembly(string tempAssFile)
        {
            CompilerParameters compileParams = new CompilerParameters();
            compileParams.CompilerOptions = "/target:library";
            compileParams.GenerateExecutable = false;
            compileParams.GenerateInMemory = false;
            compileParams.IncludeDebugInformation = false;
            compileParams.OutputAssembly = tempAssFile;
            // Add assemblies
            List<string> references = InitFullPathOfAssemblies(null, "");
            foreach (string str in references)
                compileParams.ReferencedAssemblies.Add(str);

            List<string> errors = new List<string>();
            // With no compiler nothing is built and AssemblyPath keeps its previous value.
            if (compiler == null) return;
            var compileResults = compiler.CompileAssemblyFromSource(compileParams, errors.ToArray());
            // AssemblyPath is the output file only when compilation reported no errors; otherwise
            // it becomes null.
            AssemblyPath = compileResults.Errors.HasErrors ? null : compileParams.OutputAssembly;
        }
    }
}
