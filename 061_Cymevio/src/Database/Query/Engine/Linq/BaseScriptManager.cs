/*
 * Compiles and runs user scripts against a database provider. DoInit builds the compiler
 * parameters and references, CompileAssembly compiles the user code plus any included files and
 * DLLs and instantiates the generated Cymevio.Scripting.ScriptEngine class, and InvokeExecute
 * calls its Main. Progress and log messages go through a BackgroundWorker when one exists, which
 * raises OnWorkEvent, and OnFinishedEvent reports the outcome. Derived managers override
 * backWorker_DoWork, ExecuteCode and the plot hooks. Init() must run before Init(object[]) or
 * Cancel, because both use backWorker without checking it.
 */
using System;
using Cymevio.Scripting.Engine.Net.Builder;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using System.Text;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.IO;
using System.IO.Compression;
using System.ComponentModel;
using System.Reflection;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Xml;
using System.Runtime.Serialization;

using Microsoft.CSharp;
using Microsoft.VisualBasic;
using Microsoft.Win32;

using Cymevio;
using Cymevio.Database.Provider;
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Log;
using Cymevio.Common.Framework.Data;

namespace Cymevio.Database.Query.Engine.Linq {
    public class BaseScriptManager : IScriptEngine, IDisposable, Cymevio.Common.Framework.Services.ILogService, Cymevio.Common.Framework.IScriptService {

	    /// <summary>
	    /// compilerVersion is the value DoInit puts under the "CompilerVersion" provider option.
	    /// </summary>
	    public const string NetFrameWorkVersion = "v4.0";
	    public const string compilerVersion = "v4.0";
	    /// <summary>
	    /// Must match the namespace and class the builders emit, Cymevio.Scripting plus
	    /// ScriptEngine, or CreateInstance finds no type.
	    /// </summary>
	    public const string engineClassName = "Cymevio.Scripting.ScriptEngine";

	    public string			appPath;
		public ScriptLanguage   lang;
	    public BaseScriptBuilder   scriptBuilder;

		public CodeDomProvider	compiler;
		public CompilerParameters	compParams;
		public Assembly			assembly;
		/// <summary>
		/// Instance of the compiled ScriptEngine; InvokeExecute calls Main on it by reflection.
		/// </summary>
		public object			linqEngine;

		public DatabaseProvider	 provider;
		
	    private string assemblyPath = string.Empty;
	    private string footerCode = string.Empty;
	    private string fullCode = string.Empty;
	    private bool fullScript = true;
	    private string headerCode = string.Empty;
	    /// <summary>
	    /// namespaceList records every name passed to AddNamespace, duplicates included;
	    /// providerOptions is filled by DoInit and read by GetCodeProvider.
	    /// </summary>
	    private readonly List<string> namespaceList = new List<string>();
	    private readonly Dictionary<string,string> providerOptions = new Dictionary<string,string>();

	    /// <summary>
	    /// The base builder ignores namespaces and queries, so AddNamespace only affects
	    /// namespaceList until a derived class swaps in another builder.
	    /// </summary>
	    public BaseScriptManager() {
		    scriptBuilder = new BaseScriptBuilder(false);
	    }

	    public string AssemblyPath {
		    get {
			    return assemblyPath;
		    }
		    set {
                assemblyPath = value;
		    }
	    }

        public string HeaderCode {
            get {
                return headerCode;
            }
            set {
                headerCode = value;
            }
        }

        public string FooterCode {
            get {
                return footerCode;
            }
            set {
                footerCode = value;
            }
        }

	    public virtual bool FullScript
	    {
		    get { return fullScript; }
		    set { fullScript = value; }
	    }

	    /// <summary>
	    /// Wraps the user's code in a full source text; CSharp and FSharp get their own builders,
	    /// and every other language falls to the VB.NET builder.
	    /// </summary>
	    public virtual string AllCode(string code) {
		    if (lang==ScriptLanguage.CSharp) {
                CSharpLinqToDSXQueryBuilder builder = new CSharpLinqToDSXQueryBuilder();
                builder.SetQuery(code);
                return builder.ToString();
		    }else if (lang==ScriptLanguage.FSharp) {
			    FSharpCommonQueryBuilder builder = new FSharpCommonQueryBuilder();
			    builder.SetQuery(code);
			    return builder.ToString();
		    }else {
                VBNetCommonScriptBuilder builder = new VBNetCommonScriptBuilder();
                builder.SetQuery(code);
                return builder.ToString();
            }
	    }

	    public string FullCode {
		    get {
                return fullCode;
		    }
		    set {
                fullCode = value;
            }
	    }

        /// <summary>
        /// Forwards to the current builder and also keeps its own list.
        /// </summary>
        public void AddNamespace(string namespaceName) {
            scriptBuilder.AddNamespace(namespaceName);
            namespaceList.Add(namespaceName);
        }

	    /// <summary>
	    /// args must be, in order, the provider, the ScriptLanguage and the application path; they
	    /// travel to backWorker_DoWork inside a ThreadInfo as the worker argument.
	    /// </summary>
	    public virtual void Init(object[] args) {
		    ThreadInfo info = new ThreadInfo();
		    info.provider= (DatabaseProvider)args[0];
		    info.lang = (ScriptLanguage)args[1];
		    info.appPath = (string)args[2];
		    // GetTempFileName creates an empty file, and ".dll" is appended to its name, so the
		    // output path differs from that file.
		    info.AssPath = System.IO.Path.GetTempFileName() + ".dll";

		    // Throws if the worker is already busy, since RunWorkerAsync allows one run at a time.
		    backWorker.RunWorkerAsync(info);
	    }

	    /// <summary>
	    /// Only C# and VB.NET have a CodeDom provider here; any other language throws, which is why
	    /// DoInit and InvokeExecute return early for F#.
	    /// </summary>
	    public virtual CodeDomProvider GetCodeProvider() {
		    if (lang==ScriptLanguage.CSharp)
			    return new CSharpCodeProvider(providerOptions);		
		    else if (lang==ScriptLanguage.VBNet)
			    return new VBCodeProvider(providerOptions);
		    else 
			    throw new Exception("Requires new CodeProvider...");
	    }

	    /// <summary>
	    /// Prepares compilation for the given language and always returns an empty string, even on
	    /// success.
	    /// </summary>
	    public string DoInit(DatabaseProvider provider,ScriptLanguage lang, string assPath, string appPath) {
		    // A pending cancellation stops initialisation before any state changes.
		    if (this.backWorker!=null && this.backWorker.CancellationPending)
			    return string.Empty;
        
		    this.lang = lang;
		    this.appPath = appPath;      
		    compParams = new CompilerParameters();
        
		    // F# gets a fresh CompilerParameters but no options, compiler or references.
		    if (lang==ScriptLanguage.FSharp)
			    return string.Empty;
		    // Cleared first so a repeated call does not add the same key twice, which
		    // Dictionary.Add would reject.
		    providerOptions.Clear();
		    providerOptions.Add("CompilerVersion",compilerVersion);
		    if (lang!=ScriptLanguage.FSharp) 
		    {
			    // /platform:x86 ties the result to 32-bit loading; the assembly is built in
			    // memory, yet OutputAssembly still names the temp path.
			    compParams.CompilerOptions = "/target:library /platform:x86";
                compParams.GenerateExecutable = false;
                compParams.GenerateInMemory = true;				    
			    compParams.OutputAssembly = assPath;		
		    }
            
		    if (lang!=ScriptLanguage.FSharp)
			    compiler = GetCodeProvider();
            
		    // References come from InitAssemblies; CompileAssembly later appends any DLLs the
		    // script includes.
		    List<string> ass = InitAssemblies(provider, appPath);
		    compParams.ReferencedAssemblies.AddRange(ass.ToArray());
		    string error = string.Empty;
		    // engineInit is static, so this flag is shared by every manager in the process.
		    engineInit = true;
		    return error;
	    }

	    /// <summary>
	    /// The finalizer reuses Dispose; the isDisposed guard makes a later explicit Dispose
	    /// harmless.
	    /// </summary>
	    ~BaseScriptManager()
	    {
		    Dispose();
	    }


        private Cymevio.Common.Framework.IOutputService outputService = null;

	    #region "IScriptEngine implementations"

        public Cymevio.Common.Framework.IOutputService OutputService
        {
            get { return outputService; }
            set { outputService = value; }
        }

	    // Plots: a manager with a plotting engine (R) draws into the device StartPlot opens and
	    // hands the picture over in GetPlot; the others draw none.
	    public virtual void StartPlot(int width, int height) {
	    }

	    public virtual System.Drawing.Bitmap GetPlot() {
		    return null;
	    }

	    // The current plot in a control, or null when there is none.
	    public virtual UserControl GetPlotControl() {
		    var plot = GetPlot();
		    if (plot == null)
			    return null;
		    // The control takes the bitmap's size, and Zoom keeps the aspect ratio if the control
		    // is resized later.
		    var control = new UserControl { Size = plot.Size };
		    control.Controls.Add(new PictureBox { Dock = DockStyle.Fill, Image = plot, SizeMode = PictureBoxSizeMode.Zoom });
		    return control;
	    }

	    protected bool cancel = false;
	    protected bool isDisposed = false;
	    /// <summary>
	    /// Sets the flag derived workers can poll and asks the worker to stop; the worker must
	    /// exist, which Init() ensures.
	    /// </summary>
	    public virtual void Cancel() {
		    this.cancel = true;
		    this.backWorker.CancelAsync();
	    }
            
	    /// <summary>
	    /// Runs once; it disposes the worker, deletes the temp assembly and disposes the compiler.
	    /// </summary>
	    public virtual void Dispose() {
		    if (isDisposed)
			    return;

		    isDisposed = true;

		    if (backWorker!=null)
			    backWorker.Dispose();
           
		    // The compiler is disposed only in this branch, so it stays alive while AssemblyPath
		    // is empty; a failed delete is ignored.
		    if (AssemblyPath!=string.Empty) {
			    try {
				    File.Delete(AssemblyPath);
			    }catch(Exception) {}
			    if (compiler!=null) {
				    compiler.Dispose();
				    compiler = null;
			    }
		    }
	    }
	    #endregion

	    public delegate void WorkEventHandler(object source,int step,string msg);
	    public delegate void FinishedEventHandler(object source, string msg,Exception exp);
	    public event WorkEventHandler OnWorkEvent;
	    public event FinishedEventHandler OnFinishedEvent;

	    /// <summary>
	    /// Creates the worker; call it before Init(object[]), Cancel or any use that needs progress
	    /// routed through the worker.
	    /// </summary>
	    public void Init() {
		    InitBackWorker();
	    }

	    /// <summary>
	    /// Built once; a second call keeps the existing worker and its handlers.
	    /// </summary>
	    protected void InitBackWorker() {
		    if (backWorker==null) {
			    backWorker = new BackgroundWorker();
			    backWorker.WorkerReportsProgress = true;
			    backWorker.WorkerSupportsCancellation = true;
			    backWorker.DoWork += new DoWorkEventHandler(backWorker_DoWork);
			    backWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backWorker_RunWorkerCompleted);
			    backWorker.ProgressChanged += new ProgressChangedEventHandler(backWorker_ProgressChanged);
		    }
	    }

	    protected BackgroundWorker backWorker;

	    /// <summary>
	    /// Error is checked before Cancelled and Result because reading e.Result throws when the
	    /// work failed or was cancelled.
	    /// </summary>
	    private void backWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
		    if (e.Error!=null) {          
                if (this.OnFinishedEvent!=null)
                    this.OnFinishedEvent(this, e.Error.Message,e.Error);

                return;            
		    }

		    if (e.Cancelled) {            
                if (this.OnFinishedEvent!=null)
                    this.OnFinishedEvent(this, "Process has been canceled.",null);
            
                return;            
		    }

		    // A null result is reported as an empty message with no exception.
		    if (e.Result!=null) {
			    if (this.OnFinishedEvent!=null)
				    this.OnFinishedEvent(this, e.Result.ToString(),null);                
		    }else {
			    if (this.OnFinishedEvent!=null)
				    this.OnFinishedEvent(this, string.Empty,null);                    
		    }            
	    }

	    #region "ILogService implementations"

	    /// <summary>
	    /// Static, so one manager's initialisation also sets it for all the others.
	    /// </summary>
	    private static bool engineInit = false;

	    /// <summary>
	    /// Reuses the last percent, so after LogMessage(t, 40, "a") a call LogMessage(t, "b")
	    /// reports 40 again.
	    /// </summary>
	    public void LogMessage(LogType logType,string message) {
            if (this.backWorker!=null)
                this.backWorker.ReportProgress(lastPercent,message);
            else
                OnWorkEvent(this,lastPercent,message);	    	
	    }

	    private int lastPercent = 0;
	    /// <summary>
	    /// Stores the percent so later plain messages keep the progress bar at the same place.
	    /// </summary>
	    public void LogMessage(LogType logType ,int percent,string message) {
		    lastPercent = percent;
		
            if (this.backWorker!=null)
                this.backWorker.ReportProgress(percent, message);
            else
                OnWorkEvent(this, percent, message);

	    }

	    /// <summary>
	    /// The LogData object itself becomes UserState, so listeners receive its ToString() text,
	    /// not logData.Message.
	    /// </summary>
	    public void LogMessage(LogData logData) {
		    if (backWorker !=null) 
			    backWorker.ReportProgress(logData.Percent,logData);
		    else
			    OnWorkEvent(this,logData.Percent,logData.Message);
	    }

	    #endregion

	    /// <summary>
	    /// Forwards worker progress to OnWorkEvent, using an empty message when no state object was
	    /// reported.
	    /// </summary>
	    private void backWorker_ProgressChanged(object sender, ProgressChangedEventArgs e) {            		
		    if (e.UserState!=null && OnWorkEvent!=null) {
			    OnWorkEvent(this,e.ProgressPercentage,e.UserState.ToString());
          	return;
	      }

	      if (OnWorkEvent!=null)
			    OnWorkEvent(this,e.ProgressPercentage,string.Empty);
        }

	    /// <summary>
	    /// Derived managers must override this; the base version throws, and RunWorkerCompleted
	    /// then reports that exception through OnFinishedEvent.
	    /// </summary>
	    protected virtual void backWorker_DoWork(object sender, DoWorkEventArgs e) {
		    throw new Exception("baseLinqManager:Development Exception.");
	    }

	    /// <summary>
	    /// The base has no execution path and returns null.
	    /// </summary>
	    public virtual ExecuteResultData ExecuteCode(DatabaseProvider provider, string code) {
		    return null;
	    }

	    public List<CompilerErrorData> GetErrors(CompilerResults compRes,int header) {
		    List<CompilerErrorData> errors = new List<CompilerErrorData>(compRes.Errors.Count);
		    for (int i=0;i<compRes.Errors.Count;i++) {
			    CompilerError error = compRes.Errors[i];
			    int line = error.Line - header;
			    CompilerErrorData data = new CompilerErrorData(error.FileName, line, error.Column, error.ErrorNumber,error.ErrorText);
			    errors.Add(data);
		    }
		    return errors;
	    }

	    /// <summary>
	    /// Each line starting with //#FILEINCLUDE, ignoring case, names a file whose whole text is
	    /// returned; lines with leading spaces do not match.
	    /// </summary>
	    public List<string> LoadExternalFiles(string mainCode ) {
		    List<string> files = new List<string>();

		    string[] codes = mainCode.Split('\n');
		    foreach(string code in codes) {
			    string newline = "//#FILEINCLUDE";
			    if (code.StartsWith(newline,StringComparison.OrdinalIgnoreCase)) {
				    // The path is the rest of the line; Trim also removes the '\r' left by
				    // splitting Windows text on '\n'.
				    string fileName = code.Substring(newline.Length,code.Length-newline.Length).Trim();
				    if (File.Exists(fileName)) {
					    string externalCode = File.ReadAllText(fileName);
					    files.Add(externalCode);
				    }else {
					    // One missing file aborts the scan, and none of the files read so far is
					    // returned.
					    throw new Exception("The source file doesn't exists:" + fileName);
				    }
			    }
		    }		
		    return files;
	    }

	    protected string fileInc = "//#FILEINCLUDE";
	    protected string dllInc = "//#DLLINCLUDE";
	    /// <summary>
	    /// Same scheme as LoadExternalFiles, but for //#DLLINCLUDE lines and returning paths rather
	    /// than file contents.
	    /// </summary>
	    public List<string> LoadExternalDlls(string mainCode ) {
		    List<string> dlls = new List<string>();
            string[] codes = mainCode.Split('\n');
		    foreach(string code in codes) {
			    if (code.StartsWith(dllInc,StringComparison.OrdinalIgnoreCase)) {
				    string fileName = code.Substring(dllInc.Length,code.Length-dllInc.Length).Trim();
				    if (File.Exists(fileName))
					    dlls.Add(fileName);
				    else 
					    throw new Exception("The Dll file doesn't exists:" + fileName);
			    }
		    }		
		    return dlls;
	    }

	    /// <summary>
	    /// Requires DoInit to have set compParams; sourceFiles is changed in place, receiving
	    /// mainCode and then each included file.
	    /// </summary>
	    public virtual List<CompilerErrorData> CompileAssembly(List<string> sourceFiles, string mainCode, int header) {
		    // Added to the shared compParams, so the references remain for later compiles by this
		    // manager.
		    List<string> refs = LoadExternalDlls(mainCode);

		    foreach(string r in refs) {
			    compParams.ReferencedAssemblies.Add(r);
		    }

		    sourceFiles.Add(mainCode);
		    List<string> files = LoadExternalFiles(mainCode);
		    foreach(string f in files) {
			    sourceFiles.Add(f);
		    }
		
		    // A new provider is made for this compile and disposed at the end; the compiler field
		    // is not used here.
		    using (CodeDomProvider compiler = GetCodeProvider()) {
			    CompilerResults cresults = compiler.CompileAssemblyFromSource(compParams,sourceFiles.ToArray());
			    List<CompilerErrorData> errors = new List<CompilerErrorData>(cresults.Errors.Count);
			    if (cresults.Errors.HasErrors) {
				    errors = GetErrors(cresults,header);
			    }else {
				    assembly = cresults.CompiledAssembly;
				    // Runs only on a clean compile, and the returned error list is then empty;
				    // CreateInstance returns null if no type has engineClassName.
				    linqEngine = assembly.CreateInstance(engineClassName);
			    }
			    return errors;
		    }
        }

	    /// <summary>
	    /// Serves the generated script: IOutputService gets OutputService, DatabaseProvider gets
	    /// the provider field, and any other T gets this manager, or null when it does not
	    /// implement T.
	    /// </summary>
	    public T GetService<T>() where T : class {
		    Type tp = typeof(T);
		    if (tp==typeof(IOutputService)) 
			    return this.OutputService as T;
		    if (tp==typeof(DatabaseProvider)) 
			    return this.provider as T;
		
		    return this as T;
	    }

	    /// <summary>
	    /// Needs a successful CompileAssembly first; the generated Main casts its first argument to
	    /// IScriptService, so codeParams should begin with one, such as this manager.
	    /// </summary>
	    public virtual string InvokeExecute(List<object> codeParams) {
            if (lang == ScriptLanguage.FSharp)
                return string.Empty;

		    string error = string.Empty;
		    try {
			    Type type = linqEngine.GetType();            
			    // Main's return value is discarded; any exception, including one from Main,
			    // becomes the returned message, and success returns an empty string.
			    object retObj = type.InvokeMember("Main",BindingFlags.InvokeMethod,null,linqEngine, codeParams.ToArray());						
              	        	
		    }catch(Exception exp) {
			    error = GetExceptionMessage(exp);
		    }
		    return error;
	    }

	    /// <summary>
	    /// The innermost exception wins: for an exception wrapping A which wraps B, the result is
	    /// B's message plus its stack trace, and the outer message is returned only when there is
	    /// no inner exception.
	    /// </summary>
	    public string GetExceptionMessage(Exception exp) {
		    string msg = exp.Message;
		    Exception subExp = exp.InnerException;
		    while (subExp!=null) {
			    msg = subExp.Message + "\n StackTrace:" + subExp.StackTrace;
			    subExp = subExp.InnerException;
		    }
		    return msg;
	    }

	    /// <summary>
	    /// Each char is cast to a byte, keeping its low eight bits, then gzipped, and each output
	    /// byte becomes one char; only characters up to 255 survive a round trip.
	    /// </summary>
	    public string Compress(string value) {
		    byte[] data = new byte[value.Length];
		    int i = 0;
		    foreach(char c in value) {
			    // The array is sized by value.Length, one byte per char.
			    data[i++] = (byte)c;
		    }

		    MemoryStream ms = new MemoryStream();
		    GZipStream s = new GZipStream(ms, CompressionMode.Compress);
		    s.Write(data, 0, data.Length);
		    s.Close();
		    data = ms.ToArray();

		    StringBuilder sb = new StringBuilder(data.Length);
		    foreach(byte b in data) {
			    sb.Append((char)b);
		    }
		    ms.Close();
		    s.Dispose();
		    ms.Dispose();
		    return sb.ToString();
	    }

	    /// <summary>
	    /// The reverse of Compress: each char becomes one byte, is gunzipped, and each output byte
	    /// becomes one char.
	    /// </summary>
	    public string Decompress(string sData) {
		    byte[] data = new byte[sData.Length];
		    int i = 0;
		    foreach(char c in sData) {
			    data[i++] = (byte)c;
		    }
        
		    MemoryStream ms = new MemoryStream(data);
		    GZipStream s = new GZipStream(ms, CompressionMode.Decompress);
		    byte[] tmp = new byte[1024];
		    int read = 0;
		    StringBuilder sb = new StringBuilder();
		    // Reads in 1024-byte blocks until Read returns 0 at the end of the stream.
		    while( (read=s.Read(tmp,0,tmp.Length))!=0) {
			    for(int j=0;j<read;j++)
				    sb.Append((char)tmp[j]);		
		    }

		    s.Close();
		    ms.Close();
		    s.Dispose();
		    ms.Dispose();

		    return sb.ToString();
	    }


	    /// <summary>
	    /// Reads InstallRoot from HKLM\Software\Microsoft\.NetFramework and appends the running
	    /// runtime's version as a folder.
	    /// </summary>
	    public string GetFrameworkDirectory() {
		    string regKey = @"Software\Microsoft\.NetFramework";
		    RegistryKey rk =Registry.LocalMachine.OpenSubKey(regKey);
		    string path = rk.GetValue("InstallRoot").ToString();
		
		    // With Environment.Version 4.0.30319 the folder is "v4.0.30319\".
		    string nugetKey = string.Format("v{0}.{1}.{2}\\",Environment.Version.Major,Environment.Version.Minor,Environment.Version.Build);
		    return Path.Combine(path,nugetKey);
	    }

	    /// <summary>
	    /// Builds the reference list two ways: fixed locations taken from known types, plus any
	    /// loaded assembly whose file name is in addList, so one file can appear in both.
	    /// </summary>
	    public List<string> InitAssemblies(DatabaseProvider provider, string appPath) {
		    List<string> refs = new List<string>();
		    List<string> addList = new List<string>();
		    addList.Add("System.dll");
		    addList.Add("System.Data.dll");
		    addList.Add("System.Core.dll");
		    addList.Add("System.Net.dll");
		    addList.Add("System.Xml.dll");
		    addList.Add("System.Drawing.dll");
		    addList.Add("System.Xml.Linq.dll");
		    addList.Add("System.Windows.Forms.dll");
		    addList.Add("System.Web.dll");
		    addList.Add("System.Numerics.dll");
		    addList.Add("Microsoft.CSharp.dll");
		    addList.Add("System.Data.Entity.dll");
		    addList.Add("System.Data.Linq.dll");
		    addList.Add("System.Runtime.Serialization.dll");
		    addList.Add("Cymevio.Language.Extensions.dll");
		    addList.Add("Cymevio.Common.Framework.dll");

		    addList.Add("MongoDB.Bson.dll");
		    addList.Add("MongoDB.Driver.dll");

		    // Derived managers add file names here, before the loaded-assembly scan below reads
		    // addList.
		    AddCustomAssemblies(ref addList);
		
		    addList.Add("System.Data.DataSetExtensions.dll");
		    addList.Add("System.Windows.Forms.DataVisualization.dll");
	    
		    // These locations come from types this assembly references, so they are added whether
		    // or not the scan finds them.
		    refs.Add(typeof(System.Windows.Forms.DataVisualization.Charting.Chart).Assembly.Location);
		    refs.Add(typeof(System.Data.DataTableExtensions).Assembly.Location);
		    refs.Add(typeof(System.Data.Objects.ObjectContext).Assembly.Location);
		    refs.Add(typeof(System.Runtime.Serialization.StreamingContextStates).Assembly.Location);
		    refs.Add(typeof(System.Xml.Linq.XDocument).Assembly.Location);
		    refs.Add(typeof(System.Data.Linq.ConflictMode).Assembly.Location);
		    refs.Add(typeof(System.Web.HttpException).Assembly.Location);
		    refs.Add(typeof(System.Numerics.Complex).Assembly.Location);
		    refs.Add(typeof(Microsoft.CSharp.RuntimeBinder.Binder).Assembly.Location);
		    refs.Add(typeof(MongoDB.Bson.BsonDocument).Assembly.Location);
		    refs.Add(typeof(MongoDB.Driver.MongoServer).Assembly.Location);

		    // Only assemblies already loaded in the AppDomain can match addList, so a listed file
		    // not yet loaded is not referenced.
		    foreach(Assembly a in AppDomain.CurrentDomain.GetAssemblies()) {              
			    // Dynamic assemblies have no file location and are skipped.
			    if (a.IsDynamic)
				    continue;
			    string location = a.Location;
			    string name = Path.GetFileName(location);
                
			    // List.Contains compares file names exactly and case-sensitively.
			    if (addList.Contains(name))
				    refs.Add(location);
              
		    }

		    engineInit = true;
		    return refs;
	    }

        /// <summary>
        /// Hook for derived managers; the base adds nothing.
        /// </summary>
        public virtual void AddCustomAssemblies(ref List<string> assList) {
        
        }

	    /// <summary>
	    /// Resolves a reference name to a path in three steps, returning the input unchanged when
	    /// all of them fail.
	    /// </summary>
	    public static string FullReference(string relativeReference) {
		    Assembly asm = Assembly.GetExecutingAssembly();
		    string dir = Path.GetDirectoryName(asm.Location);
		    string appRef = Path.Combine(dir,relativeReference);
		    // First choice is a file of that name next to the executing assembly.
		    if (File.Exists(appRef)) 
			    return appRef;		
		    // Removes a ".dll" suffix, ignoring case, so "Foo.dll" is matched against the assembly
		    // name "Foo".
		    if (String.Compare(relativeReference.Substring(relativeReference.Length-4),".dll",true)==0 )
			    appRef = relativeReference.Substring(0,relativeReference.Length-4);
		    else appRef = relativeReference;

		    // The simple-name comparison ignores case.
		    foreach(Assembly ass in AppDomain.CurrentDomain.GetAssemblies()) {
			    if (String.Compare(ass.GetName().Name,appRef,true)==0)
				    return ass.Location;
		    }

		    // As a last resort, loading by name; any failure returns the original string.
		    try {
			    Assembly loadAss = Assembly.Load(appRef);
			    return loadAss.Location;
		    }catch {
			    return relativeReference;
		    }
	    }

    }
}
