/*
 * Compiles user scripts in C# or Visual Basic into a library with CodeDom and runs the result by
 * reflection. Init gathers the provider, language and app folder, and DoInit builds the shared
 * CompilerParameters, the provider options and the reference list. CompileAssembly adds per-script
 * references and source files to those parameters, compiles, and creates an instance of
 * EngineClassName. InvokeExecute then calls that instance's Main. F# stops early in DoInit and
 * InvokeExecute, so it never reaches a compile. Dispose deletes the output file and releases the
 * compiler, and the gzip helpers convert between strings and compressed strings one byte per char.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.CodeDom.Compiler;
using System.Reflection;
using System.Xml;
using System.Data.Entity;
using System.Data.Objects;
using System.Xml.Linq;
using System.Data.Linq;
using System.IO;
using System.IO.Compression;
using Microsoft.Win32;
using System.Data.Common;
using Cymevio.Scripting.Framework;
using Cymevio.Scripting.Engine.Net.Builder;
using Cymevio.Common.Utility;
using Cymevio.Database.Provider;
using System.Data.Entity.Design.PluralizationServices;
using Microsoft.CSharp;
using Microsoft.VisualBasic;
using System.Security.Policy;
 
namespace Cymevio.Scripting.Engine
{
	using Language = Cymevio.Language.Framework.Language;
	public abstract class BaseNetScriptEngine : BaseScriptEngine
	{
       protected bool isDisposed = false;

        public string appPath;
        public Language lang;
        private string fullCode= string.Empty;
        private static bool engineInit = false;

        public override void Dispose()
        {
            if (!isDisposed)
            {
                isDisposed = true;
                if (AssemblyPath != string.Empty)
                {
                    
                    try
                    {
                        File.Delete(AssemblyPath);

                    }
                    catch (Exception)
                    {


                    }
                    if (compiler != null)
                    {
                        compiler.Dispose();
                        compiler = null;
                    }

                }
                
            }
        }


        /// <summary>
        /// Kept behind the virtual FullScript property so derived engines can override it.
        /// </summary>
        private bool fullScript = true;
        /// <summary>
        /// Mirrors every namespace passed to AddNamespace, alongside the copy handed to
        /// scriptBuilder.
        /// </summary>
        private readonly List<string> namespaceList = new List<string>();
        /// <summary>
        /// Options for the CodeDom provider, rebuilt in each DoInit call and passed to every
        /// provider that GetCodeProvider creates.
        /// </summary>
        private readonly Dictionary<string, string> providerOptions = new Dictionary<string, string>();
        /// <summary>
        /// File paths that InitFullPathOfAssemblies adds to the compiler references as they stand,
        /// without checking them.
        /// </summary>
        public List<string> References { get { return _References; } set { _References = value; } }
        public List<Assembly> ReferenceAssemblies { get { return _ReferenceAssemblies; } set { _ReferenceAssemblies = value; } }
        /// <summary>
        /// Assembly file names that are added to the wanted list in InitFullPathOfAssemblies, and
        /// that resolve only if an assembly with that file name is already loaded.
        /// </summary>
        public List<string> RuntimeReferences { get { return _RunReferences; } set { _RunReferences = value; } }

        private List<string> _References = new List<string>();
        private List<Assembly> _ReferenceAssemblies = new List<Assembly>();
        private List<string> _RunReferences = new List<string>();
        /// <summary>
        /// Output file for the compiled library, which Dispose tries to delete when it is not
        /// empty.
        /// </summary>
        public string AssemblyPath { get { return assemblyPath; } set { assemblyPath = value; } }
        public string HeaderCode { get { return headerCode; } set { headerCode = value; } }
        public string FooterCode { get { return footerCode; } set { footerCode = value; } }
        public virtual bool FullScript { get { return fullScript; } set { fullScript = value; } }
    
        private string assemblyPath = string.Empty;
        /// <summary>
        /// Wraps the raw script in a language-specific builder and returns the builder's text. Any
        /// language other than C# or F# falls through to the VB builder.
        /// </summary>
        public virtual string AllCode(string code)
        {

            if (lang == Language.CSharp)
            {
                CSharpLinqToDSXQueryBuilder lqB = new CSharpLinqToDSXQueryBuilder();
                lqB.SetQuery(code);
                return lqB.ToString();
            }
            else
                if (lang == Language.FSharp)
                {
                    FSharpCommonQueryBuilder lqB = new FSharpCommonQueryBuilder();
                    lqB.SetQuery(code);
                    return lqB.ToString();
                }
                else
                {
                    VBNetCommonScriptBuilder lqB = new VBNetCommonScriptBuilder();
                    lqB.SetQuery(code);
                    return lqB.ToString();
                }

        }

        private string headerCode = string.Empty;
        private string footerCode = string.Empty;
        public string FullCode
        {

            get { return fullCode; }
            set { fullCode = value; }
        }

        public List<CompilerErrorData> GetErrors(CompilerResults compRes, int header)
        {
            List<CompilerErrorData> compErrors = new List<CompilerErrorData>(compRes.Errors.Count);
            for (int i = 0; i < compRes.Errors.Count; i++)
            {
                CompilerError err = compRes.Errors[i];
                int line = err.Line - header;
                CompilerErrorData cerr = new CompilerErrorData(err.FileName, line, err.Column, err.ErrorNumber, err.ErrorText);
                compErrors.Add(cerr);
            }
            return compErrors;
        }

        /// <summary>
        /// Adds mainCode and any extra files it names to the caller's sourceFiles list, so that
        /// list is changed in place. Errors come back as a list, which is empty on success.
        /// </summary>
        public virtual List<CompilerErrorData> CompileAssembly(List<string> sourceFiles, string mainCode, int header)
        {
            // References declared inside the script are added to the shared compParams only for
            // this compile.
            string[] exRefList = ScriptingHelper.ExtractReferences(mainCode);
           
            foreach (string refAss in exRefList)
            {
                compParams.ReferencedAssemblies.Add(refAss);
            }


            sourceFiles.Add(mainCode);
            List<string> addFiles = ScriptingHelper.ExtractFiles(mainCode);
            foreach (string f in addFiles)
                sourceFiles.Add(f);

            CodeDomProvider provider = GetCodeProvider();
           
        
            try
            {
                CompilerResults compRes = provider.CompileAssemblyFromSource(compParams, sourceFiles.ToArray());
                List<CompilerErrorData> compErrors = new List<CompilerErrorData>(compRes.Errors.Count);
                // When compilation fails, assembly and linqEngine keep whatever values they had
                // before.
                if (compRes.Errors.HasErrors)
                {

                    compErrors = GetErrors(compRes, header);

                }
                else
                {
                    assembly = compRes.CompiledAssembly;
                    // CreateInstance returns null when no type named EngineClassName exists in the
                    // compiled assembly, which is turned into an exception here.
                    linqEngine = assembly.CreateInstance(EngineClassName);
                    if (linqEngine == null) throw new Exception("Main class is null");

                }

              
                return compErrors;
            }
            finally
            {
                foreach (string refAss in exRefList)
                {
                    compParams.ReferencedAssemblies.Remove(refAss);
                }
                provider.Dispose();
            }
           

        }

       

        /// <summary>
        /// Calls a public Main on the instance made by CompileAssembly, with codeParams as its
        /// arguments in order. CompileAssembly must have succeeded first, or linqEngine is not set
        /// up.
        /// </summary>
        public virtual object InvokeExecute(List<object> codeParams)
        {

            // F# scripts are never compiled by this engine, so there is no instance to invoke.
            if (lang == Language.FSharp) return string.Empty;
            
            string returnValue = string.Empty;

            Type typeMethod = linqEngine.GetType();


            object result = typeMethod.InvokeMember("Main",
              BindingFlags.InvokeMethod, null,
              linqEngine,
              codeParams.ToArray()
              );

            return result;
        }

        /// <summary>
        /// Each pass of the loop overwrites the message, so the result is the innermost exception's
        /// message plus its stack trace. An exception with no inner exception returns just its own
        /// message.
        /// </summary>
        public string GetExceptionMessage(Exception exp)
        {
            string errMessage = exp.Message;

            Exception innerExp = exp.InnerException;
            while (innerExp != null)
            {
                errMessage = innerExp.Message + "\n StackTrace:" + innerExp.StackTrace;
                innerExp = innerExp.InnerException;

            }

            return errMessage;
        }

        /// <summary>
        /// The namespace goes both to the script builder and to namespaceList.
        /// </summary>
        public void AddNamespace(string namespaceName)
        {


            scriptBuilder.AddNamespace(namespaceName);

            namespaceList.Add(namespaceName);
        }

        /// <summary>
        /// Uses the folder of the executing assembly as the app path and passes the current
        /// DbProvider and lang through Init(object[]).
        /// </summary>
        public override void Init()
        {
            string appPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            List<object> initParams = new List<object>();
            initParams.Add(DbProvider);
            initParams.Add(lang);
            initParams.Add(appPath);
            Init(initParams.ToArray());
        }

     

        /// <summary>
        /// Expects args in the order provider, language, app path; wrong types throw
        /// InvalidCastException from the casts.
        /// </summary>
        public override void Init(object[] args)
        {
            ThreadInfo thinf = new ThreadInfo();
            thinf.provider = (DatabaseProvider)args[0];
            thinf.lang = (Language)args[1];
            thinf.appPath = (string)args[2];
            // GetTempFileName creates a unique temp file, and ".dll" is appended to form the
            // output assembly path.
            thinf.AssPath = Path.GetTempFileName() + ".dll";
            string result = DoInit(thinf.provider,thinf.lang, thinf.AssPath, thinf.appPath);
            
        }


        /// <summary>
        /// Only C# and Visual Basic are handled; any other language throws.
        /// </summary>
        public virtual CodeDomProvider GetCodeProvider()
        {

            if (lang == Language.CSharp)
                return new CSharpCodeProvider(providerOptions);
            if (lang == Language.VisualBasic)
                return new VBCodeProvider(providerOptions);
            
            throw new Exception("Requires new CodeProvider...");
          
        }

        public virtual void GenerateTempAssembly(string tempAssFile)
        {

        }

        /// <summary>
        /// Sets lang and appPath and then builds a fresh CompilerParameters, so any references from
        /// an earlier init are dropped. The returned string is always empty.
        /// </summary>
        public string DoInit(DatabaseProvider provider,Language lang, string assPath, string appPath)
        {
            this.lang = lang;

            this.appPath = appPath;

            compParams = new CompilerParameters();
            
            // F# returns with empty parameters and no compiler, which is why later calls check for
            // F#.
            if (lang == Language.FSharp) return string.Empty;

            // Clearing first is needed because Dictionary.Add throws if "CompilerVersion" is
            // already present from an earlier init.
            providerOptions.Clear();

            providerOptions.Add("CompilerVersion", CompilerVersion);

            if (lang != Language.FSharp)
            {

                compParams.CompilerOptions = "/target:library /platform:anycpu";

                compParams.GenerateExecutable = false;
                // The library is built in memory, and assPath is still set as the output assembly
                // name.
                compParams.GenerateInMemory = true;

                compParams.OutputAssembly = assPath;
            }

            if (lang != Language.FSharp)
                compiler = GetCodeProvider();


            List<string> fref = InitFullPathOfAssemblies(provider, appPath);

          
                compParams.ReferencedAssemblies.AddRange(fref.ToArray());
            
            string compOutput = string.Empty;
           

            engineInit = true;
            // Hook for derived engines, called after the references are in place.
            GenerateTempAssembly(assPath);
            return compOutput;
        }




        /// <summary>
        /// Maps each char to one byte, gzips the bytes and maps each compressed byte back to one
        /// char. Decompress reverses these steps in the opposite order.
        /// </summary>
        public string Compress(string value)
        {
            byte[] rawBytes = new byte[value.Length];


            int index = 0;

            foreach (char c in value)
            {
                rawBytes[index++] = (byte)c;
            }
            MemoryStream ms = new MemoryStream();

            GZipStream tduck = new GZipStream(ms, CompressionMode.Compress);
            tduck.Write(rawBytes, 0, rawBytes.Length);

            tduck.Close();
            rawBytes = ms.ToArray();

            StringBuilder tempOut = new StringBuilder(rawBytes.Length);
            foreach (byte bConvert in rawBytes)
                tempOut.Append((char)bConvert);

            ms.Close();
            tduck.Dispose();
            ms.Dispose();
            return (tempOut.ToString());
        }

        /// <summary>
        /// Reads the decompressed stream in 1024-byte chunks, turning each byte into one char,
        /// until Read returns 0.
        /// </summary>
        public string Decompress(string sData)
        {
            byte[] rawBytes = new byte[sData.Length];


            int index = 0;

            foreach (char c in sData)
            {
                rawBytes[index++] = (byte)c;
            }
            MemoryStream ms = new MemoryStream(rawBytes);

            GZipStream tduck = new GZipStream(ms, CompressionMode.Decompress);

            rawBytes = new byte[1024];
            StringBuilder tempOut = new StringBuilder();
            int read = 0;
            while ((read = tduck.Read(rawBytes, 0, rawBytes.Length)) != 0)

                for (int ic = 0; ic < read; ic++) tempOut.Append((char)rawBytes[ic]);

            tduck.Close();
            ms.Close();
            tduck.Dispose();
            ms.Dispose();
            return tempOut.ToString();


        }

    
        /// <summary>
        /// Reads the framework InstallRoot from HKLM and appends a folder named from the running
        /// runtime's major, minor and build numbers. It throws if the key or value is absent.
        /// </summary>
        public string GetFrameworkDirectory()
        {
            string path = @"Software\Microsoft\.NetFramework";
            RegistryKey regkey = Registry.LocalMachine.OpenSubKey(path, false);
            string installRootDir = regkey.GetValue("InstallRoot").ToString();
            string version = string.Format("v{0}.{1}.{2}\\",
            Environment.Version.Major,
            Environment.Version.Minor,
            Environment.Version.Build);
            return Path.Combine(installRootDir, version);
        }


        /// <summary>
        /// Builds the reference paths that DoInit gives the compiler. Typed assemblies supply their
        /// own paths, and References and the custom hook add more. Wanted file names from the fixed
        /// list, RuntimeReferences, custom names and driver DLLs resolve only when an
        /// already-loaded assembly has that file name.
        /// </summary>
        public List<string> InitFullPathOfAssemblies(DatabaseProvider provider, string appPath)
        {

            List<string> tnc = new List<string>();


            tnc.Add("System.dll");
            tnc.Add("System.Data.dll");
            tnc.Add("System.Core.dll");
            tnc.Add("System.Net.dll");
            tnc.Add("System.Drawing.dll");
            tnc.Add("System.Windows.Forms.dll");
            tnc.Add("Microsoft.CSharp.dll");
            tnc.Add("Cymevio.Language.Extensions.dll");
            tnc.Add("Cymevio.Common.Framework.dll");



            foreach (string runRef in RuntimeReferences)
            {
                tnc.Add(runRef);
            }

            // Derived engines can add more file names here before the AppDomain scan.
            AddCustomAssemblies(ref tnc);
            if (provider != null)
                foreach (string driverRef in provider.GetDriverDlls())
                {
                    tnc.Add(driverRef);
                }



            List<string> fullRef = new List<string>();

            // Taking Location from a type forces its assembly to load and gives an exact path.
            fullRef.Add(typeof(System.Xml.XmlAttribute).Assembly.Location);

            fullRef.Add(typeof(System.Windows.Forms.DataVisualization.Charting.Chart).Assembly.Location);
            fullRef.Add(typeof(System.Data.DataTableExtensions).Assembly.Location);
            fullRef.Add(typeof(ObjectContext).Assembly.Location);
            fullRef.Add(typeof(XDocument).Assembly.Location);
            fullRef.Add(typeof(ConflictMode).Assembly.Location);

            fullRef.Add(typeof(Microsoft.CSharp.RuntimeBinder.Binder).Assembly.Location);
            AddCustomAssembliesFullPath(ref fullRef);
            foreach (string s in References)
            {
                fullRef.Add(s);
            }


            foreach (Assembly ass in System.AppDomain.CurrentDomain.GetAssemblies())
            {
                // Dynamic assemblies have no file location, so they are skipped.
                if (ass.IsDynamic)
                {
                    continue;
                }
                string fullPath = ass.Location;
                // Get just the file name so it can be compared with the wanted references.
                string assName = Path.GetFileName(fullPath);
                // Matching is by exact file name, so case must match the names in tnc.
                if (tnc.Contains(assName))
                    fullRef.Add(fullPath);
            }

            engineInit = true;
            return fullRef;
        }

        public virtual void AddCustomAssembliesFullPath(ref List<string> assList)
        {

         }

        /// <summary>
        /// Resolves file names to paths, first from loaded assemblies and then through
        /// FullReference for any name still missing.
        /// </summary>
        public List<string> InitFullPathOfAssemblies(List<string> assList)
        {

            List<string> tnc = new List<string>();


            foreach (Assembly ass in System.AppDomain.CurrentDomain.GetAssemblies())
            {
                if (ass.IsDynamic)
                {
                    continue;
                }
                string fullPath = ass.Location;
                // Get just the file name so it can be compared with the wanted references.
                string assName = Path.GetFileName(fullPath);
                if (assList.Contains(assName))
                {
                    tnc.Add(fullPath);
                }
                // Stops scanning early once as many paths as requested names have been found.
                if (tnc.Count == assList.Count)
                {
                    break;
                }

            }

            //try to get from binaries references
            foreach (string assName in assList)
            {
                bool exists = false;
                foreach (string assRef in tnc)
                {

                    // A path counts as found when it ends with the wanted name, ignoring case.
                    if (assRef.EndsWith(assName, StringComparison.OrdinalIgnoreCase))
                    {
                        exists = true;
                        break;
                    }
                }
                if (!exists)
                {
                    string assPath = FullReference(assName);
                    tnc.Add(assPath);
                }
            }

            return tnc;
        }

        public virtual void AddCustomAssemblies(ref List<string> assList)
        {

        }

        /// <summary>
        /// Tries the executing assembly's folder first, then a loaded assembly with the same simple
        /// name (ignoring case), then Assembly.Load. If all fail, the input comes back unchanged.
        /// </summary>
        public static string FullReference(string relativeReference)
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            String strDir = Path.GetDirectoryName(assembly.Location);
            string path = Path.Combine(strDir, relativeReference);

            if (File.Exists(path))
                return path;

            string assName;
            // Removes a trailing ".dll" in any case, so "Foo.DLL" is matched as the simple name
            // "Foo".
            if (String.Compare(relativeReference.Substring(relativeReference.Length - 4), ".dll", true) == 0)
                assName = relativeReference.Substring(0, relativeReference.Length - 4);
            else
                assName = relativeReference;

            foreach (Assembly ass in AppDomain.CurrentDomain.GetAssemblies())
                if (String.Compare(ass.GetName().Name, assName, true) == 0)
                    return ass.Location;

            try
            {
                Assembly refAssembly = Assembly.Load(assName);
                return refAssembly.Location;
            }
            catch
            {
                // Failed to get reference, just return the relative reference
                return relativeReference;
            }
        }
    }
}
