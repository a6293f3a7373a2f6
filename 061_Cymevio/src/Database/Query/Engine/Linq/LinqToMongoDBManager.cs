/*
 * Runs user C# scripts against MongoDB. The constructor takes header and footer code from
 * LinqToMongoDBQueryBuilder and prepares the background worker. The worker's DoWork runs DoInit
 * with the provider and paths from its ThreadInfo. AllCode wraps user code through the builder.
 * ExecuteCode compiles the script and runs it only when there are no compiler errors, and
 * AddCustomAssemblies adds the MongoDB Bson and Driver libraries.
 */
using System.Collections.Generic;
using System.CodeDom.Compiler;
using Cymevio.Database.Provider;
using Cymevio.Database.Query.Engine;
using Cymevio.Database.Query.Editor;
using Cymevio.Language.Extensions;
using es = Cymevio.Scripting.Engine;
using RDotNet;
using RDotNet.NativeLibrary;
using RDotNet.Devices;
using RDotNet.Graphics;
using System.Diagnostics;
using Microsoft.Win32;
using System.ComponentModel;

namespace Cymevio.Database.Query.Engine.Linq
{
    public class LinqToMongoDBManager : BaseScriptManager
    {
        int header = 0;

        public LinqToMongoDBManager(ScriptLanguage slang)
        {   
            LinqToMongoDBQueryBuilder csqb = new LinqToMongoDBQueryBuilder();
            HeaderCode = csqb.GetHeaderCode();
            FooterCode = csqb.GetFooterCode();

            InitBackWorker();            
        }

        public override string AllCode(string code)
        {
            // A new builder for each call, so the wrapped text depends only on the code passed in.
            LinqToMongoDBQueryBuilder csqb = new LinqToMongoDBQueryBuilder();
            csqb.SetQuery(code);

            return csqb.ToString();
        }

        protected override void backWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            ThreadInfo ti = e.Argument as ThreadInfo;

            //New Code
            backWorker.ReportProgress(10, "Initialize...");

            DoInit(ti.provider, ti.lang, ti.AssPath, ti.appPath);

           
            // Checked only after DoInit has finished, so a cancel request marks the result
            // cancelled but does not stop the init.
            if (backWorker.CancellationPending)
                e.Cancel = true;

            e.Result = "Process has been finished.";
        }


        public override ExecuteResultData ExecuteCode(DatabaseProvider provider, string code)
        {
            this.provider = provider;
            ExecuteResultData ced = new ExecuteResultData();


            //Compile the assembly.
            List<string> refAssemblies = new List<string>();
            
            List<CompilerErrorData> errors = CompileAssembly(refAssemblies, code, header);
            ced.Errors = errors;

            // When compilation fails the caller gets the error list and no Message, and nothing is
            // run.
            if (errors.Count > 0)
            {
                return ced;
            }
            else
            {
                //Execute the assembly
                List<object> args = new List<object>();
                // The compiled script is run with this manager as its only argument.
                args.Add(this);

                ced.Message = InvokeExecute(args);
                return ced;
            }
            
        }




        public override void AddCustomAssemblies(ref List<string> assList)
        {
            // Both are given as bare file names, not full paths.
            assList.Add("MongoDB.Bson.dll");
            assList.Add("MongoDB.Driver.dll");
        }
    }
}
