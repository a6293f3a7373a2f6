using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using Microsoft.CSharp;
using System.Xml.Serialization;

namespace Cymevio.Business.Data.Project
{
    /// <summary>
    /// Compiles the embedded source in mainCode2 into a standalone browser executable and starts
    /// it.
    /// </summary>
    public class AppBuilder
    {
        public const string compilerVersion = "v4.0";
        /// <summary>
        /// The filter argument is not read here. Any failure, whether a compile error or a failed
        /// launch, is passed on to the caller.
        /// </summary>
        public void BuildApp(string filter, string ProjectName)
        {
            try
            {
                Dictionary<string, string> providerOptions = new Dictionary<string, string>();
                providerOptions.Clear();

                // Picks the v4.0 C# compiler, which must be present on the machine.
                providerOptions.Add("CompilerVersion", AppBuilder.compilerVersion);
                
                CompilerParameters compilerParams = new CompilerParameters();
                // /main must name the Program class declared inside mainCode2. /platform:x86
                // forces a 32-bit process, so every referenced native dependency must also be
                // 32-bit.
                compilerParams.CompilerOptions= "/main:Cymevio.App.Browser.Program /unsafe /target:winexe /platform:x86 /optimize";
                compilerParams.GenerateExecutable = true;
                compilerParams.IncludeDebugInformation = false;
                
                // The exe is written beside this assembly, where the assemblies it references sit, so
                // that directory must be writable, and ProjectName must form a valid file name.
                compilerParams.OutputAssembly = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(this.GetType().Assembly.Location), ProjectName + ".exe");
                
                List<string> usedAssemblies = this.InitAssemblies();
                compilerParams.ReferencedAssemblies.AddRange(usedAssemblies.ToArray()); 

                CSharpCodeProvider cprovider = new CSharpCodeProvider(providerOptions);

                List<string> files = new List<string>();
                files.Add(this.mainCode2);

                CompilerResults result = cprovider.CompileAssemblyFromSource(compilerParams, files.ToArray());
                
                // This also counts warnings, so a warning alone stops the launch. Only the first
                // message is kept.
                if (result.Errors.Count > 0)
                {
                    throw new Exception(result.Errors[0].ErrorText);
                }
                
                System.Diagnostics.Process.Start(compilerParams.OutputAssembly);
            }
            catch (Exception) 
            { 
                throw;
            }
        }

        /// <summary>
        /// Framework assemblies are resolved by name, and the rest come from this assembly's
        /// directory, so those files must sit next to it.
        /// </summary>
        public List<string> InitAssemblies()
        {
            List<string> files = new List<string>();
            string appPath = System.IO.Path.GetDirectoryName(this.GetType().Assembly.Location) + System.IO.Path.DirectorySeparatorChar;
            
            files.Add("System.dll");
            files.Add("System.Data.dll");
            files.Add("System.Core.dll");
            files.Add("System.Xml.dll");
            files.Add("System.Drawing.dll");
            files.Add("System.Xml.Linq.dll");
            files.Add("System.Windows.Forms.dll");
            files.Add(appPath + "DevComponents.DotNetBar2.dll");
            files.Add("System.Data.Linq.dll");
            files.Add("System.Runtime.Serialization.dll");
            // Cymevio.Common.Framework holds the provider, data, framework, shell, core and shared
            // classes; Cymevio.Dashboard.Main the dashboard dialogs.
            files.Add(appPath + "Cymevio.Common.Framework.dll");
            files.Add(appPath + "Cymevio.Dashboard.Main.dll");
            
            return files;
        }

        /// <summary>
        /// The source keeps its using directives ahead of its assembly attributes, as C# requires,
        /// and must define Cymevio.App.Browser.Program to match /main.
        /// </summary>
        [XmlIgnore]
        public string mainCode2 = @"
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using Cymevio.Dashboard.Win.Dialogs;
using Cymevio.DatabaseMaster.Main.Dialogs;
using Cymevio.Common.Framework;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Resources;
using Cymevio.Common.Framework.Services;

[assembly: AssemblyCompany(""Cymevio Software"")]
[assembly: AssemblyCopyright(""Copyright © 2007-2016 Cymevio Software. All rights reserved."")]
//[assembly: AssemblyTrademark("""")]
//[assembly: AssemblyCulture("""")]
//[assembly: AssemblyConfiguration("""")]

[assembly: ComVisible(false)]
[assembly: AssemblyDelaySign(false)]

[assembly: AssemblyVersion(""1.0.0.0"")]
[assembly: AssemblyFileVersion(""1.0.0.0"")]
[assembly: NeutralResourcesLanguageAttribute(""en"")]

namespace Cymevio.App.Browser
{
    public static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {           
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(_UnhandledException);
            
            AppBrowser dbViewer = new AppBrowser();
            Application.Run(dbViewer);
            Application.DoEvents();
        }
        
        static void _UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            if (e.ExceptionObject != null && e.ExceptionObject is Exception)
            {
                _HandleException((Exception)e.ExceptionObject);
            }
            else
            {
                _HandleException(new Exception(""Unknown Exception!""));
            }
        }

        static void _HandleException(Exception exp)
        {
            string info = """";
            string appName = ""App"";
            UnhandledExceptionDialog ued = new UnhandledExceptionDialog(""App"", exp, appName, info);
            if (ued.ShowDialog() == DialogResult.Yes)
            {
                Application.Exit();
            }
        }
    }
}
";
        
    }
}
