/*
 * Runs user C# scripts that drive the R statistics engine through R.NET, and captures R plots as
 * bitmaps. The background DoWork starts R through REngineManager and reports progress, then runs
 * DoInit and builds a temporary assembly. ExecuteCode needs that engine to be running, valid and
 * open before it compiles and runs a script. StartPlot attaches a new bitmap device to the engine,
 * and GetPlot closes it with dev.off() and returns the picture.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.CodeDom.Compiler;
using Cymevio.Database.Provider;
using Cymevio.Database.Query.Engine;
using Cymevio.Database.Query.Engine.LINQ;
using Cymevio.Database.Query.Editor;
using Cymevio.Language.Extensions;
using es = Cymevio.Scripting.Engine;
using System.Drawing;
using RDotNet;
using RDotNet.NativeLibrary;
using RDotNet.Devices;
using RDotNet.Graphics;
using Microsoft.Win32;
using System.ComponentModel;

namespace Cymevio.Database.Query.Engine.Linq
{
    public class LinqToRManager : BaseScriptManager
    {
        private es.BitmapDevice bmpDevice = null;

        /// <summary>
        /// Needs the engine made by CreateRInstance. Each call replaces bmpDevice with a new device
        /// of the given size, so call it before the script draws.
        /// </summary>
        public override void StartPlot(int width, int height)
        {
            bmpDevice = new es.BitmapDevice(width, height);
            REngine engine = rengineHelper.GetREngine();
            var adapter = new GraphicsDeviceAdapter(bmpDevice);
            adapter.SetEngine(engine);
        }
       
        public override Bitmap GetPlot()
        {
            try
            {
                // dev.off() closes R's active graphics device before the bitmap is read. Any
                // failure, including no engine or no earlier StartPlot, gives null.
                rengineHelper.Engine.Evaluate("dev.off()");
                return bmpDevice.bmp;
            }
            catch (Exception)
            {
                return null;
            }
        }




        public override string AllCode(string code)
        {
            LinqToRQueryBuilder csqb = new LinqToRQueryBuilder();
            csqb.SetQuery(code);

            return csqb.ToString();
        }

        /// <summary>
        /// Holds the one REngine that this manager reuses for every execution.
        /// </summary>
        private REngineManager rengineHelper = new REngineManager();

        /// <summary>
        /// Sets header and footer codes. Starts a thread for background 
        /// compilation stuff.
        /// </summary>
        public LinqToRManager(ScriptLanguage slang)
        {
            LinqToRQueryBuilder csqb = new LinqToRQueryBuilder();
            HeaderCode = csqb.GetHeaderCode();
            FooterCode = csqb.GetFooterCode();

            InitBackWorker();
        }

        public override void Dispose()
        {
            // R is released through the helper before the base class disposes.
            rengineHelper.DisposeREngine();
             base.Dispose();
        }


        protected override void backWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            ThreadInfo ti = e.Argument as ThreadInfo;

            //New Code
            backWorker.ReportProgress(10, "Initializing R Statistical Engine...");
            // An exception from this block ends the work. BackgroundWorker reports it as the
            // completion error, and DoInit and the temporary assembly are skipped.
            try
            {
                string rpath = string.Empty;
                rengineHelper.CreateRInstance(out rpath);
                backWorker.ReportProgress(90, "R Software found: " + rpath);
                backWorker.ReportProgress(100, "Initializing R Statistical Engine was successfully.");
            }
            catch (RException exc)
            {
                // An RException, the type for a missing R setup, gets a message telling the user
                // to install R. Any other failure gets the generic message below.
                throw new Exception("Could not find the R Statistical software. Please install the R software. Error:"+exc.Message);
            }	
            catch (Exception exc)
            {
                throw new Exception("Initializing R Statistical Engine was failed." + exc.Message);
            }

            DoInit(ti.provider, ti.lang, ti.AssPath, ti.appPath);

            GenerateTempAssembly();

            // Checked only after every step has finished, so cancelling does not cut the setup
            // short.
            if (backWorker.CancellationPending)
                e.Cancel = true;

            backWorker.ReportProgress(100, "");
            e.Result = "";
        }



        public override ExecuteResultData ExecuteCode(DatabaseProvider provider, string code)
        {
            this.provider = provider;
            REngine engine = rengineHelper.GetREngine();
            // These checks come before compiling, so nothing is compiled while R is unusable.
            if (engine.IsRunning == false)
                throw new Exception("R is not running...Please try it again.");

            if (engine.IsInvalid)
                throw new Exception("R is invalid.");

            if (engine.IsClosed)
                throw new Exception("R is closed.");

         
            //Execute the assembly
            List<object> args = new List<object>();
            // The script receives this manager first and the REngine second.
            args.Add(this);
            args.Add(engine);

            ExecuteResultData ced = new ExecuteResultData();


            //Compile the assembly.
            List<string> refAssemblies = new List<string>();
            
            List<CompilerErrorData> errors = CompileAssembly(refAssemblies, code, 0);
            ced.Errors = errors;

            // Compile errors are returned with no Message, and the script is not invoked.
            if (errors.Count > 0)
            {
                return ced;
            }

            ced.Message = InvokeExecute(args);
            return ced;
        }


        public override void AddCustomAssemblies(ref List<string> assList)
        {
            // The assembly names that scripts run by this manager may reference.
            assList.Add("RDotNet.dll");
            assList.Add("RDotNet.Graphics.dll");
            assList.Add("RDotNet.NativeLibrary.dll");
            assList.Add("System.Windows.Forms.dll");
            assList.Add("System.Drawing.dll");
            assList.Add("Cymevio.Language.Extensions.dll");

        }

        private void GenerateTempAssembly()
        {
            // Builds a library on disk, since GenerateInMemory is false, referencing every
            // assembly InitAssemblies returns.
            CompilerParameters cp = new CompilerParameters();
            cp.CompilerOptions = "/target:library";
            cp.GenerateExecutable = false;
            cp.GenerateInMemory = false;
            cp.IncludeDebugInformation = false;          

            List<string> sas = InitAssemblies(null, "");
            foreach (string s in sas)
            {
                cp.ReferencedAssemblies.Add(s);
            }


            List<string> sourcesForCompilation = new List<string>();

            CompilerResults cr = compiler.CompileAssemblyFromSource(cp, sourcesForCompilation.ToArray());
            // With no OutputAssembly set, the CodeDom compiler fills it with a temporary file
            // path, which becomes AssemblyPath.
            AssemblyPath = cp.OutputAssembly;
        }
    }

    /// <summary>
    /// Marks a missing R setup; GetRPath throws it, and the R manager's DoWork turns it into an
    /// install message.
    /// </summary>
    public class RException : Exception
    {
        public RException(string msg)
            : base(msg)
        {
        }
    }
}
