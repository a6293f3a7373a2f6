/*
 * Turns a connection string into a set of callable service classes and calls their methods by name
 * through reflection. The constructor picks the source from the string's ending. A .thrift file
 * becomes a generated client over a local socket, and this is checked even when an assembly is
 * passed in. A .dll or .exe is loaded, .cs/.vb/.fs files are compiled in memory, anything else is
 * read as a WSDL URL whose proxy is compiled, and a passed assembly is used as is. Outside the
 * Thrift case, public concrete classes with a parameterless constructor are registered by full
 * name. Callers then set an instance with CreatecServiceInstance, fill the method list with
 * GetServiceMethods and call InvokeMethod, which only finds methods from that list.
 */
namespace Cymevio.Database.Provider.Data.Client
{
    using System;
    using System.CodeDom;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using System.Web.Services.Description;
    using System.Xml;
    using System.Xml.Serialization;
    using Microsoft.CSharp;
    using Thrift;
    using Thrift.Protocol;
    using Thrift.Transport;

    using Cymevio.Scripting;

    /// <summary>
    /// WebServices Access
    /// </summary>
    internal class ObjectDataClient
    {
        #region Public Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public ObjectDataClient(Assembly asm, string constr, string references)
        {
            this.AvailableServices = new List<string>();
            this.AvailableTypes = new Dictionary<string, Type>();
            // The Thrift generator executable is looked up in the directory of the assembly that
            // holds this class.
            var dir = Path.GetDirectoryName(GetType().Assembly.Location);

            // The .thrift test comes before the asm check, so a Thrift path wins even when an
            // assembly is passed in.
            if (constr.EndsWith(".thrift", StringComparison.OrdinalIgnoreCase))
            {
                // GetClient compiles the generated code and creates the first type that takes a
                // TBinaryProtocol. That single type is the only service registered, and
                // ThriftClient makes InvokeMethod open the socket before calling.
                var serv = this.GetClient(dir, constr);
                var tp = serv.GetType();
                this.WebServiceAssembly = tp.Assembly;
                this.AvailableServices.Add(tp.FullName);
                this.AvailableTypes.Add(tp.FullName, tp);
                this.CurrentServiceInstance = serv;
                this.CurrentServiceType = tp;
                this.ThriftClient = true;
            }
            else if (asm == null)
            {
                // Only the end of constr is tested, so a ';'-separated list is classified by its
                // last entry. For example, "a.cs;b.vb" ends in .vb, goes to the source branch, is
                // split into two files and is compiled as Visual Basic.
                if (constr.EndsWith(".dll", StringComparison.OrdinalIgnoreCase) || constr.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
                {
                    this.WebServiceAssembly = this.LoadAssembly(constr);
                }
                else if (constr.EndsWith(".cs", StringComparison.OrdinalIgnoreCase) || constr.EndsWith(".vb", StringComparison.OrdinalIgnoreCase) ||
                            constr.EndsWith(".fs", StringComparison.OrdinalIgnoreCase))
                {
                    var srcfiles = constr.Split(';');

                    if (!string.IsNullOrEmpty(references))
                    {
                        // References go into the shared compParams before compilation. Empty
                        // entries are dropped and each name is trimmed, so "System.dll; Foo.dll;"
                        // adds two references.
                        foreach (var r in references.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            this.compParams.ReferencedAssemblies.Add(r.Trim());
                        }
                    }

                    this.WebServiceAssembly = this.BuildAssemblyFromSourceCode(srcfiles);
                }
                else
                {
                    // Any other string is treated as a WSDL location. It must parse as a Uri or
                    // the constructor throws.
                    this.WebServiceAssembly = this.BuildAssemblyFromWSDL(constr);
                }
            }
            else
            {
                this.WebServiceAssembly = asm;
            }

            if (this.ThriftClient)
            {
                // The Thrift path has already registered its client type, so the exported-type
                // scan is skipped.
                return;
            }

            var types = this.WebServiceAssembly.GetExportedTypes();


            foreach (var type in types)
            {
                // GetExportedTypes lists only types visible outside the assembly. A class
                // qualifies when it is concrete and has a public parameterless constructor, which
                // is what CreatecServiceInstance needs to create it.
                var attr = type.GetConstructor(Type.EmptyTypes);
                if (type.IsClass && type.IsAbstract == false && type.IsPublic && attr != null)
                {
                    this.AvailableServices.Add(type.FullName);
                    this.AvailableTypes.Add(type.FullName, type);
                }
            }
        }

        #endregion Constructors


        #region Public Fields

        /// <summary>
        /// Set only for a .thrift connection string. It makes InvokeMethod open and close the
        /// socket and lets the constructor skip the type scan.
        /// </summary>
        public bool ThriftClient;

        #endregion Fields

        #region Constants

        public const string NetFrameWorkVersion = "v4.0";

        /// <summary>
        /// Passed as the CompilerVersion provider option to the C# and VB providers.
        /// </summary>
        public const string compilerVersion = "v4.0";

        public const string engineClassName = "Cymevio.Scripting.ScriptEngine";

        #endregion Constants

        #region Private Fields

        private Type currentServiceType;

        private Assembly webServiceAssembly;

        /// <summary>
        /// Shared compiler settings. The constructor adds user references,
        /// BuildAssemblyFromSourceCode adds framework references and GetCodeProvider sets the
        /// output options, so these settings accumulate over the object's lifetime.
        /// </summary>
        private readonly System.CodeDom.Compiler.CompilerParameters compParams = new CompilerParameters();

        /// <summary>
        /// Filled by GetServiceMethods and searched by InvokeMethod. GetServiceMethods also returns
        /// this same list, so a later call changes a list a caller may still hold.
        /// </summary>
        private readonly List<MethodInfo> currentMethods = new List<MethodInfo>();
        private object currentServiceInstance;

        /// <summary>
        /// Created by GetClient and not opened there; InvokeMethod opens it when needed. It stays
        /// null for every non-Thrift client.
        /// </summary>
        private TSocket transport;


        #endregion Private Fields


        #region Public Properties

        /// <summary>
        /// List of all Available services (Classes) in the Assembly
        /// </summary>
        public List<string> AvailableServices { get; private set; }

        /// <summary>
        /// Keyed by the same full names as AvailableServices. GetServiceMethods looks services up
        /// here.
        /// </summary>
        public Dictionary<string, Type> AvailableTypes { get; set; }

        /// <summary>
        /// The current service instance (a class instance)
        /// </summary>
        public object CurrentServiceInstance
        {
            get => this.currentServiceInstance;
            set => this.currentServiceInstance = value;
        }

        /// <summary>
        /// The Current Web Service Type loaded
        /// </summary>
        public Type CurrentServiceType
        {
            get => this.currentServiceType;
            set => this.currentServiceType = value;
        }

        /// <summary>
        /// The Current Web service assembly loaded as set with Url or WebServiceAssembly property
        /// </summary>
        public Assembly WebServiceAssembly
        {
            get
            {
	            return this.webServiceAssembly;
            }
            set
            {
	            this.webServiceAssembly = value;
            }
        }

        #endregion Properties

        #region Overridables
        /// <summary>
        /// Creates an instance of a web service proxy class and retrieves
        /// all available methods
        /// </summary>
        /// <param name="serviceName">Service name to instantiate. Full namespace.class</param>
        public void CreatecServiceInstance(string serviceName)
        {
            // serviceName must be a full type name in WebServiceAssembly. Assembly.CreateInstance
            // returns null for an unknown name, and the next line then throws. The instance's
            // runtime type becomes CurrentServiceType.
            this.CurrentServiceInstance = this.WebServiceAssembly.CreateInstance(serviceName);
            this.CurrentServiceType = this.CurrentServiceInstance.GetType();
        }

        /// <summary>
        /// Returns all available methods of a given object instance
        /// </summary>
        public List<MethodInfo> GetServiceMethods(string serviceName)
        {
            // Clearing first means only the methods of the most recently requested service can be
            // invoked.
            this.currentMethods.Clear();

            if (!this.AvailableTypes.ContainsKey(serviceName))
            {
                throw new Exception("Service Not Available");
            }
            var type = this.AvailableTypes[serviceName];

            // This takes public instance and static methods, inherited ones included, so ToString,
            // Equals and GetHashCode from Object stay in the list.
            var methods = type.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public);

            foreach (var method in methods)
            {
                // Special names cover property and event accessors and operators. Dispose is also
                // left out of the list, so InvokeMethod cannot reach it.
                if(!method.IsSpecialName && !method.Name.Equals("Dispose"))
                {
                    // GetType is kept only when the looked-up type is a generic parameter.
                    if(!method.Name.Equals("GetType") || type.IsGenericParameter)
                    {
                        this.currentMethods.Add(method);
                    }
                }
            }

            return this.currentMethods;
        }

        /// <summary>
        /// Invokes a method on the currently active Service Instance.
        /// Make sure to call CreatecServiceInstance first to
        /// set the service to call.
        /// </summary>
        public object InvokeMethod(string serviceName, string methodName, params object[] args)
        {
            // transport is dereferenced only when ThriftClient is set, because it stays null
            // otherwise.
            if (this.ThriftClient && !this.transport.IsOpen)
            {
                this.transport.Open();
            }
            // The first method whose name matches exactly and case-sensitively wins, so among
            // overloads the one reflection listed first is called and args must fit it. An empty
            // list, as when GetServiceMethods was never called, yields null.
            foreach (MethodInfo method in this.currentMethods)
            {
                if (method.Name.Equals(methodName, StringComparison.Ordinal))
                {
                    // The target is CurrentServiceInstance, not a fresh instance of the named
                    // service. Exceptions thrown by the method arrive wrapped in
                    // TargetInvocationException.
                    return method.Invoke(this.CurrentServiceInstance, args);
                }
            }
            // Only the no-match path closes the socket. After a successful call it remains open
            // for the next one.
            if (this.ThriftClient)
            {
                this.transport.Close();
            }
            return null;
        }

        #endregion
     

        #region Private Methods
        /// <summary>
        /// Builds the Web Service's type information and creates the proxy
        /// into the Assembly object.
        /// </summary>
        private ServiceDescriptionImporter BuildServiceDescriptionImporter(XmlTextReader xmlreader, string soapProtocol)
        {
            // Ignoring the DTD lets a description with a DOCTYPE be read without processing that
            // declaration.
            xmlreader.DtdProcessing = DtdProcessing.Ignore;

            if (!ServiceDescription.CanRead(xmlreader))
            {
                throw new System.Exception("Invalid Web Service Description");
            }

            // *** Import WSDL Contract
            var sd = ServiceDescription.Read(xmlreader);
            // The protocol name decides which binding, "SOAP12" or "SOAP", the proxy is generated
            // for.
            var descriptionImporter = new ServiceDescriptionImporter {ProtocolName = soapProtocol};

            // *** Add WSDL document
            descriptionImporter.AddServiceDescription(sd, null, null);

            // Client style generates a proxy class. GenerateProperties emits properties rather
            // than public fields for data members.
            descriptionImporter.Style = ServiceDescriptionImportStyle.Client;
            descriptionImporter.CodeGenerationOptions = CodeGenerationOptions.GenerateProperties;

            return descriptionImporter;
        }

        private Assembly CompileAssembly(ServiceDescriptionImporter descriptionImporter)
        {
            var codeNamespace = new CodeNamespace();
            var codeUnit = new CodeCompileUnit();
            codeUnit.Namespaces.Add(codeNamespace);

            // Import returns warning flags, and zero means the WSDL was imported without any.
            var importWarning = descriptionImporter.Import(codeNamespace, codeUnit);

            if (importWarning == 0) //no warning will be generate
            {
                // The generated proxy is compiled with only System.Web.Services and System.Xml as
                // references.
                var provider = System.CodeDom.Compiler.CodeDomProvider.CreateProvider("CSharp");

                //c# compiler parameters
                var compilerParameters = new CompilerParameters(new[] { "System.Web.Services.dll", "System.Xml.dll" });

                //compile with c# compiler
                var results = provider.CompileAssemblyFromDom(compilerParameters, new[] { codeUnit });

                // Errors holds warnings as well as errors, and its first entry of either kind
                // aborts with a generic message that drops the details.
                foreach (CompilerError compilerError in results.Errors)
                {
                    //show if any compile errors
                    throw new System.Exception("Compilation Error Creating Assembly");
                }

                return results.CompiledAssembly;
            }
            // The warning flags are appended directly to the text, giving for example "Invalid
            // WSDL DefinitionNoCodeGenerated".
            throw new System.Exception("Invalid WSDL Definition" + importWarning.ToString());
        }

        /// <summary>
        /// Builds an assembly from an http URL that exposes a WSDL web service.
        /// Returns an Assembly object which you can use to call CreateInstance()
        /// to retrieve instance of the proxy class that is contained in this
        /// assembly
        /// 
        /// Generated assembly
        /// </summary>
        /// <param name="constr">
        /// Full URL to the WSDL description.
        /// </param>
        private Assembly BuildAssemblyFromWSDL(string constr)
        {
            // Constructing the Uri throws on a string that is not a valid absolute URI, before any
            // network access.
            var uri = new Uri(constr);


            if (string.IsNullOrEmpty(uri.ToString()))
            {
                throw new System.Exception("Web Service Not Found");
            }

            if (!constr.EndsWith(".wsdl", StringComparison.OrdinalIgnoreCase))
            {
                constr = constr + "?.wsdl";
            }

            var xmlreader = new XmlTextReader(constr);

            // SOAP 1.2 is tried first.
            var soapProtocol = "SOAP12";
            ServiceDescriptionImporter descriptionImporter;

            try
            {
                descriptionImporter = BuildServiceDescriptionImporter(xmlreader, soapProtocol);
                return CompileAssembly(descriptionImporter);
            }
            catch (Exception)
            {
                // Any failure of the first attempt, whether in reading, importing or compiling,
                // triggers one retry with SOAP 1.1. A fresh reader is needed because the first one
                // was already consumed, and a second failure propagates.
                soapProtocol = "SOAP";
                var src = new Uri(constr);
                xmlreader = new XmlTextReader(src?.ToString() ?? "");
                descriptionImporter = BuildServiceDescriptionImporter(xmlreader, soapProtocol);
                return CompileAssembly(descriptionImporter);
            }
        }

        private Assembly BuildAssemblyFromSourceCode(string[] sourceFiles)
        {
            var refs = new List<string>();

            foreach (var r in refs)
            {
                compParams.ReferencedAssemblies.Add(r);
            }

            // InitAssemblies supplies framework assemblies already loaded in this AppDomain,
            // referenced by their full paths.
            var asms = InitAssemblies(null, "");

            foreach (var r in asms)
            {
                compParams.ReferencedAssemblies.Add(r);
            }

            // The language follows the extension the constructor matched: ".vb" is Visual Basic,
            // ".fs" is F#, anything else C#.
            var ext = Path.GetExtension(sourceFiles[sourceFiles.Length - 1]).ToLowerInvariant();
            var provider = this.GetCodeProvider(ext == ".vb" ? ScriptLanguage.VBNet : ext == ".fs" ? ScriptLanguage.FSharp : ScriptLanguage.CSharp);

            try
            {
                // GetCodeProvider has just set the output options on compParams, so it must run
                // before this compile. The assembly is therefore built in memory as an x86
                // library.
                var res = provider.CompileAssemblyFromFile(this.compParams, sourceFiles);

                var errorList = new List<CompilerErrorData>(res.Errors.Count);

                // Only real errors fail the build, and then null is returned; warnings alone still
                // return the compiled assembly.
                if (res.Errors.HasErrors)
                {
                    this.GetErrors(res, 0);
                    return null;
                }
                return res.CompiledAssembly;
            }
            finally
            {
                // The provider is disposed on both the success path and the exception path.
                provider.Dispose();
            }
        }


        /// <summary>
        /// Compiler Errors in a list
        /// </summary>
        /// <param name="compRes"></param>
        public List<CompilerErrorData> GetErrors(System.CodeDom.Compiler.CompilerResults compRes, int header)
        {
            var errorList = new List<CompilerErrorData>(compRes.Errors.Count);
            for (int i = 0; i < compRes.Errors.Count; i++)
            {
                var err = compRes.Errors[i];
                var line = err.Line - header;
                var cd = new CompilerErrorData(err.FileName, line, err.Column, err.ErrorNumber, err.ErrorText);
                errorList.Add(cd);
            }
            return errorList;
        }


        /// <summary>
        /// Returns an initialized CodeProvider the is used for compilation tasks. Override to
        /// provide custom initialization or methods.
        /// </summary>
        public virtual System.CodeDom.Compiler.CodeDomProvider GetCodeProvider(ScriptLanguage lang)
        {
            var pars = new Dictionary<string, string>();
            pars.Clear();
            // CompilerVersion selects the compiler the C# and VB providers use. The F# provider is
            // created without these options.
            pars.Add("CompilerVersion", compilerVersion);


            // These options are written into the shared compParams, not into the returned
            // provider, so they take effect on the next compile that uses compParams.
            compParams.CompilerOptions = "/target:library /platform:x86 /optimize";
            compParams.GenerateExecutable = false;
            compParams.GenerateInMemory = true;
            compParams.IncludeDebugInformation = false;

            if (lang == ScriptLanguage.CSharp)
            {
                return new Microsoft.CSharp.CSharpCodeProvider(pars);
            }
            else if (lang == ScriptLanguage.VBNet)
            {
                return new Microsoft.VisualBasic.VBCodeProvider(pars);
            }
            else if (lang == ScriptLanguage.FSharp)
            {
                return new Microsoft.FSharp.Compiler.CodeDom.FSharpCodeProvider();
            }

            // Any other language value throws.
            throw new Exception("Requires new CodeProvider...");
        }

        private Assembly LoadAssembly(string assemblyPath)
        {
            // LoadFile needs an absolute path, so a relative one is first resolved against the
            // current directory.
            return Assembly.LoadFile(Path.GetFullPath(assemblyPath));
        }


        public List<string> InitAssemblies(DatabaseProvider provider, string appPath)
        {
            List<string> asms = new List<string>();

            // Core Framework Assemblies
            var core = new List<string>();

            // Only these file names are used, and only when an assembly with that name is already
            // loaded. A listed DLL not yet loaded in this AppDomain is left out without notice.
            core.Add("System.dll");
            core.Add("System.Data.dll");
            core.Add("System.Core.dll");
            core.Add("System.Xml.dll");
            core.Add("System.Drawing.dll");
            core.Add("System.Xml.Linq.dll");
            core.Add("System.Windows.Forms.dll");
            core.Add("System.Data.Entity.dll");
            core.Add("System.Data.Linq.dll");
            core.Add("System.Runtime.Serialization.dll");
            core.Add("System.Data.DataSetExtensions.dll");

            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                // Dynamic assemblies have no file location, so they are skipped before Location is
                // read.
                if (!asm.IsDynamic)
                {
                    var location = asm.Location;
                    var name = Path.GetFileName(location);
                    // Matching is by exact, case-sensitive file name.
                    if (core.Contains(name))
                        asms.Add(location);
                }
            }

            return asms;
        }

        public Assembly CompileAssembly(string locPath, string thriftFilePath)
        {
            // Each run gets its own temporary folder named after the current tick count. It holds
            // a copy of the generator and the .thrift file renamed to interface.thrift, which
            // keeps the argument line fixed.
            var dir = System.IO.Path.GetTempPath() + DateTime.Now.Ticks.ToString();
            System.IO.Directory.CreateDirectory(dir);
            var exe2File = System.IO.Path.Combine(dir, "thrift-0.9.1.exe");
            var thriftFile = System.IO.Path.Combine(dir, "interface.thrift");

            var exePath = System.IO.Path.Combine(locPath, "thrift-0.9.1.exe");
            // The generator executable must exist in locPath, or File.Copy throws.
            System.IO.File.Copy(exePath, exe2File, true);

            System.IO.File.Copy(thriftFilePath, thriftFile, true);

            string errMsg = "";

            using (System.Diagnostics.Process p = new System.Diagnostics.Process())
            {
                p.StartInfo.WorkingDirectory = dir;
                p.StartInfo.FileName = exe2File;
                p.StartInfo.Arguments = "--gen csharp interface.thrift";
                p.StartInfo.ErrorDialog = false;
                p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.RedirectStandardOutput = true;
                p.StartInfo.RedirectStandardError = true;
                // UseShellExecute must be false for output redirection to work.
                p.StartInfo.UseShellExecute = false;

                // Standard error lines are concatenated into errMsg. Any text there fails the
                // method once the process ends, even if generation succeeded.
                p.ErrorDataReceived += new DataReceivedEventHandler((sender, e) =>
                {
                    if (!string.IsNullOrEmpty(e.Data))
                    {
                        errMsg += e.Data.ToString();
                    }
                });

                // Standard output is read only to keep the pipe drained; its content is discarded.
                p.OutputDataReceived += new DataReceivedEventHandler((sender, e) =>
                {
                    if (e.Data != null) e.Data.ToString();
                });

                p.Start();

                // Reading starts after Start and before WaitForExit, so neither pipe can fill up
                // and block the generator.
                p.BeginOutputReadLine();
                p.BeginErrorReadLine();

                // WaitForExit without a timeout also waits for the asynchronous readers to finish,
                // so errMsg is complete when it is checked below.
                p.WaitForExit();
            }

            if (errMsg.Length > 0)
            {
                throw new Exception(errMsg);
            }

            // All generated .cs files under the folder, subdirectories included, are compiled
            // together.
            string[] source = System.IO.Directory.GetFiles(dir, "*.cs", System.IO.SearchOption.AllDirectories);

            // The references are the Thrift runtime plus framework and Cymevio assemblies that are
            // already loaded.
            var refs = InitCoreAssemblies();

            CompilerParameters compilerParameters = new CompilerParameters();
            var pars = new Dictionary<string, string>();
            pars.Add("CompilerVersion", compilerVersion);

            compilerParameters.WarningLevel = 3;
            compilerParameters.CompilerOptions = "/target:library";
            compilerParameters.GenerateExecutable = false;
            compilerParameters.GenerateInMemory = true;
            compilerParameters.IncludeDebugInformation = false;

            foreach (var r in refs)
            {
                compilerParameters.ReferencedAssemblies.Add(r);
            }

            var provider = new Microsoft.CSharp.CSharpCodeProvider(pars);

            try
            {
                var res = provider.CompileAssemblyFromFile(compilerParameters, source);

                var errorList = new List<CompilerErrorData>(res.Errors.Count);

                // Errors holds warnings too, so at warning level 3 even a lone warning makes the
                // compile throw.
                if (res.Errors.Count > 0)
                {
                    throw new Exception("Compilter Errors");
                }

                return res.CompiledAssembly;
            }
            finally
            {
                provider.Dispose();
            }
        }

        public List<string> InitCoreAssemblies()
        {
            var refs = new List<string>();

            // The Thrift runtime is referenced from wherever this process loaded it, because the
            // generated code depends on it.
            refs.Add(typeof(Thrift.TException).Assembly.Location);

            // Core Framework Assemblies
            var core = new List<string>();

            core.Add("System.dll");
            core.Add("System.Xml.dll");
            core.Add("System.Xml.Linq.dll");
            core.Add("System.Core.dll");
            core.Add("System.Windows.Forms.dll");
            core.Add("System.Data.dll");
            core.Add("System.Data.DataSetExtensions.dll");
            core.Add("System.Data.Entity.dll");
            core.Add("System.Data.Linq.dll");
            core.Add("System.Runtime.Serialization.dll");

            // Cymevio.Common.Framework.dll joins the name list and, like the rest, is referenced
            // only if it is already loaded.
            core.Add("Cymevio.Common.Framework.dll");

            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (!asm.IsDynamic)
                {
                    var name = Path.GetFileName(asm.Location);
                    if (core.Contains(name))
                        refs.Add(asm.Location);
                }
            }
            return refs;
        }

        public object GetClient(string locPath, string thriftFilePath)
        {
            Assembly asm = this.CompileAssembly(locPath, thriftFilePath);

            object client = null;

            // The socket targets a fixed localhost:9090 and is not opened here.
            transport = new TSocket("localhost", 9090);

            TBinaryProtocol protocol = new TBinaryProtocol(transport);

            Type[] typ = new Type[] { typeof(TBinaryProtocol) };

            // The first type in GetTypes order with a constructor found for a TBinaryProtocol
            // argument is created with the shared protocol. If no type has one, null is returned.
            foreach (var typ1 in asm.GetTypes())
            {
                if (typ1.GetConstructor(typ) != null)
                {
                    client = Activator.CreateInstance(typ1, new object[] { protocol });
                    break;
                }
            }

            return client;
        }
        #endregion
    }
}
