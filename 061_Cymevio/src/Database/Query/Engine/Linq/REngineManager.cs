/*
 * Finds an installed R through the Windows registry and keeps one R.NET engine. CreateRInstance
 * does its work only while no engine exists. It puts R's bin folder at the front of PATH, creates
 * and initializes the engine and attaches the bitmap device. Later calls reuse that engine. Engine
 * and GetREngine return null until creation succeeds.
 */
using System;
using System.IO;
using System.Drawing;
using RDotNet;
using RDotNet.NativeLibrary;
using RDotNet.Devices;
using RDotNet.Graphics;
using Microsoft.Win32;
using Cymevio.Database.Query.Engine.Linq;
namespace Cymevio.Database.Query.Engine.LINQ
{
    public class REngineManager
    {
        private REngine engine = null;

        public REngine Engine
        {
            get { return engine; }
        }
        /// <summary>
        /// The default 800x600 device is attached when the engine is created; replacing it
        /// afterwards does not attach the new one.
        /// </summary>
        private Cymevio.Scripting.Engine.BitmapDevice bitmapDevice = new Cymevio.Scripting.Engine.BitmapDevice(800, 600);

        public Cymevio.Scripting.Engine.BitmapDevice BitmapDevice
        {
            get { return bitmapDevice; }
            set { bitmapDevice = value; }
        }

        /// <summary>
        /// Returns true whenever an engine exists and false when the registry path is empty. rpath
        /// is filled only when the engine is created in this call, and stays empty when it is
        /// reused.
        /// </summary>
        public bool CreateRInstance(out string rpath)
        {
            rpath = string.Empty;

            if (engine == null)
            {
                string RPath = FindRPathFromRegistry();           
                if (string.IsNullOrEmpty(RPath))
                {
                   return false;
                }

                // PATH is extended with the R binary folder placed first, so the process searches it
                // before the other folders.
                Environment.SetEnvironmentVariable("PATH", RPath + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
                rpath = RPath;

                // "RDotNet" is the id given to REngine.CreateInstance; Initialize must run before
                // the engine is used.
                engine = REngine.CreateInstance("RDotNet");
                engine.Initialize();

                var adapter = new GraphicsDeviceAdapter(BitmapDevice);
                adapter.SetEngine(engine);        
            }

            if (engine == null)
                return false;

            return true;
        }

        public REngine GetREngine()
        {
            return this.Engine;
        }

        public void DisposeREngine()
        {
            try
            {
            }
            catch (Exception)
            {
            }
        }

        private string GetRPath()
        {
            var r = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\R-core");
            if (r == null)
            {
                throw new RException("Please install the R software. R Registry key for R-core not found.");
            }

            // A pointer size of 8 means a 64-bit process, which selects the R64 key.
            var bits = IntPtr.Size == 8;
            var r_sub = r.OpenSubKey(bits ? "R64" : "R");
            if (r_sub == null)
            {
                throw new RException("Please install the R software. R Registry key is not found.");
            }

            var version = new Version((string)r_sub.GetValue("Current Version"));
            var installPath = (string)r_sub.GetValue("InstallPath");
            var binPath = Path.Combine(installPath, "bin");
            // "Current Version" 2.11.1 gives InstallPath\bin. Version 3.0.2 in a 64-bit process
            // gives InstallPath\bin\x64.
            return version < new Version(2, 12) ? binPath : Path.Combine(binPath, bits ? "x64" : "i386");
        }

        /// <summary>
        /// Throws ApplicationException when the R-core key or the R64 or R subkey is missing, so
        /// CreateRInstance passes the error up instead of returning false.
        /// </summary>
        internal static string FindRPathFromRegistry()
        {
            var r = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\R-core");
            if (r == null)
            {
                throw new ApplicationException("Please install the R software. R Registry key is not found.");
            }

        
            bool is64 = Environment.Is64BitProcess;
            var r_sub = r.OpenSubKey(is64 ? "R64" : "R");
            if (r_sub == null)
            {
                throw new ApplicationException("Please install the R software. R Registry key is not found.");
            }

            var version = new Version((string)r_sub.GetValue("Current Version"));
            var installPath = (string)r_sub.GetValue("InstallPath");
            var binPath = Path.Combine(installPath, "bin");
            // The same version rule as GetRPath, with Is64BitProcess in place of the pointer size.
            return version < new Version(2, 12) ? binPath : Path.Combine(binPath, is64 ? "x64" : "i386");
        }
    }
}
