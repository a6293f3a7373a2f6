/*
 * Gives scripts an R interpreter through R.NET and renders R plots into a bitmap. Evaluate,
 * GetSymbol, StartPlot, CreateNumericVector and the typed evaluators except EvaluateAsFunction
 * first run CreateInstance, which creates the engine once. It reads the R folder from the
 * registry, puts it on PATH, initialises the REngine and installs the bitmap graphics device.
 * StartPlot swaps in a device of the requested size, R plotting code draws into it, and GetPlot
 * closes the device and hands back its bitmap.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using Microsoft.Win32;
using System.IO;
using RDotNet;
using RDotNet.Graphics;
using Cymevio.Scripting.Engine;

namespace Cymevio.Scripting.Extensions
{
    [ExtensionInfo("Advanced", "")]
    public class RExtension : BaseExtension
    {
        #region Properties


        public BitmapDevice BitmapDevice
        {
            get { return this.bitmapDevice; }
            set { this.bitmapDevice = value; }
        }
        /// <summary>
        /// This 800×600 device is the one CreateRInstance installs when the engine is first
        /// created; StartPlot replaces it.
        /// </summary>
        private BitmapDevice bitmapDevice = new BitmapDevice(800, 600);

        private readonly StringBuilder sb = new StringBuilder();

        public void Clear()
        {
            sb.Clear();
        }
        /// <summary>
        /// Appends the text plus a line break to the buffer, which Clear empties.
        /// </summary>
        public void Set(string set)
        {
            sb.AppendLine(set);
        }
        #endregion
        #region Constructors
        /// <summary>
        /// CreateInstance runs first because Install needs the engine field set; on a first call
        /// the default device is installed and then straight away replaced by one of width ×
        /// height.
        /// </summary>
        public void StartPlot(int width, int height)
        {
            CreateInstance();
            this.bitmapDevice = new BitmapDevice(width, height);
            RDotNet.Graphics.REngineExtension.Install(this.engine, this.BitmapDevice);
        }
        public Bitmap GetPlot()
        {
            try
            {
                // dev.off() closes the current R graphics device before the device's bitmap is
                // returned.
                this.engine.Evaluate("dev.off()");
                return bitmapDevice.bmp;
            }
            catch (Exception ex)
            {
                // Any failure here, including a null engine when no plot was started, yields an
                // 800×800 white image with the exception text drawn near the top left.
                Bitmap bmp = new Bitmap(800, 800);
                var graphics = Graphics.FromImage(bmp);
                graphics.FillRectangle(Brushes.White, 0, 0, bmp.Width, bmp.Height);
                graphics.DrawString(ex.ToString(), new Font("Arial", 12), Brushes.Black, 5, 5);
                graphics.Dispose();
                return bmp;
            }

        }
        #endregion

        #region Access
        /// <summary>
        /// Looks up a list element by name and converts it; it uses no engine of its own.
        /// </summary>
        public NumericVector IndexAsNumeric(GenericVector vector, string indexName)
        {
            return vector[indexName].AsNumeric();
        }
        public RDotNet.SymbolicExpression Evaluate(string statement)
        {
            CreateInstance();
            return this.engine.Evaluate(statement);
        }
        public RDotNet.SymbolicExpression GetSymbol(string statement)
        {
            CreateInstance();
            return this.engine.GetSymbol(statement).AsNumeric();
        }
        public RDotNet.NumericVector EvaluateAsNumeric(string statement)
        {
            CreateInstance();
            return this.engine.Evaluate(statement).AsNumeric();
        }
        public RDotNet.DataFrame EvaluateAsDataFrame(string statement)
        {
            CreateInstance();
            return this.engine.Evaluate(statement).AsDataFrame();
        }
        public RDotNet.IntegerVector EvaluateAsInteger(string statement)
        {
            CreateInstance();
            return this.engine.Evaluate(statement).AsInteger();
        }
        public RDotNet.GenericVector EvaluateAsGeneric(string statement)
        {
            CreateInstance();
            return this.engine.Evaluate(statement).AsList();
        }


        /// <summary>
        /// No CreateInstance here, so an earlier call must have created the engine; with the field
        /// still null this throws NullReferenceException.
        /// </summary>
        public RDotNet.Function EvaluateAsFunction(string statement)
        {
            return this.engine.Evaluate(statement).AsFunction();
        }
        #endregion

        #region Set Values
        public RDotNet.NumericVector CreateNumericVector(IEnumerable<double> items)
        {
            CreateInstance();
            return this.engine.CreateNumericVector(items);
        }
        /// <summary>
        /// Binds the given expression to name inside the engine and returns true whenever SetSymbol
        /// does not throw.
        /// </summary>
        public bool CreateNumericVector(string name, RDotNet.SymbolicExpression symbolicExp)
        {
            CreateInstance();
            this.engine.SetSymbol(name, symbolicExp);
            return true;
        }
        #endregion

        #region Statics
        /// <summary>
        /// Retrieves an instance of the R Engine
        /// Note: on shutdown call engine.Dispose  //Call once to end all R code
        /// </summary>
        /// <returns></returns>
        public REngine GetInstance()
        {
            return REngine.GetInstance();
        }
        #endregion
        private REngine engine = null;
        /// <summary>
        /// Only a null engine field leads to creation; once set, later calls return true at once.
        /// </summary>
        public bool CreateInstance()
        {
            if (engine == null)
            {
                return CreateRInstance(Guid.NewGuid().ToString());
            }
            return true;
        }
        /// <summary>
        /// Creates an R Engine Instance
        /// </summary>
        /// <returns></returns>
        public bool CreateRInstance(string rId)
        {
            if (this.engine == null)
            {
                var rpath = FindRPathFromRegistry();
                // A missing R install raises ApplicationException from FindRPathFromRegistry
                // instead of reaching this check.
                if (string.IsNullOrEmpty(rpath))
                {
                    return false;
                }
                // Puts the R bin folder first on the process PATH, so the R native libraries can be
                // found before the engine initialises.
                Environment.SetEnvironmentVariable("PATH", rpath + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
                this.engine = REngine.GetInstance();
                this.engine.Initialize();
                // After initialising, the default BitmapDevice field is installed so plots draw
                // into it.
                RDotNet.Graphics.REngineExtension.Install(this.engine, this.BitmapDevice);
            }


            if (engine == null)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// https://rdotnet.codeplex.com/wikipage?title=PackageDemo&referringTitle=Documentation
        /// </summary>
        internal static string FindRPathFromRegistry()
        {
            // Reads HKLM\SOFTWARE\R-core, then the R64 subkey in a 64-bit process or R in a 32-bit
            // one; either key missing throws ApplicationException.
            var rCore = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\R-core");
            if (rCore == null)
            {
                throw new ApplicationException("Please install the R software. R Registry key is not found.");
            }
            var is64Bit = Environment.Is64BitProcess;
            var r64 = rCore.OpenSubKey(is64Bit ? "R64" : "R");
            if (r64 == null)
            {
                throw new ApplicationException("Please install the R software. R Registry key is not found.");
            }
            // A missing "Current Version" or "InstallPath" value casts to null and makes the
            // Version constructor or Path.Combine throw.
            var currentVersion = new Version((string)r64.GetValue("Current Version"));
            var installPath = Path.Combine((string)r64.GetValue("InstallPath"), "bin");
            // "2.11.1" is below 2.12 and returns <InstallPath>\bin itself, while "3.0.2" returns
            // <InstallPath>\bin\x64 in a 64-bit process or bin\i386 in a 32-bit one.
            if (currentVersion < new Version(2, 12))
            {
                return installPath;
            }
            return Path.Combine(installPath, is64Bit ? "x64" : "i386");
        }
    }
}
