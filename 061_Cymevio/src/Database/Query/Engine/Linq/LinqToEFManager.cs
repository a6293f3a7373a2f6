/*
 * Supports LINQ-to-Entities scripts by generating an Entity Framework model for the connected
 * database and compiling user code against it. A background worker first checks that a provider
 * other than SQL Server has an ADO.NET factory entry in machine.config. It then runs the code
 * generator into a fresh temp folder, keeps the generated C# compressed in memory and compiles it
 * into a library. ExecuteCode later compiles the cached sources together with the user code. It
 * runs the result with an entity connection string pointing at the .csdl, .ssdl and .msl files
 * still in the temp folder, and CleanResources and Dispose remove that folder.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.EntityClient;
using System.Diagnostics;
using System.IO;
using System.Xml;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Scripting.Engine;

namespace Cymevio.Database.Query.Engine.Linq
{
    public class LinqToEFManager : BaseScriptManager, IDisposable
    {
        private bool isConfigChanged;
        private bool isConfigSaved;
        private Process process;

        /// <summary>
        /// Releases the process and deletes the temp model folder before handing over to the base
        /// class's Dispose.
        /// </summary>
        public override void Dispose()
        {
            if( process != null)
            { 
                process.Dispose();
                process = null;
            }
            CleanResources();
            base.Dispose();
        }

        #region Query Manager

        /// <summary>
        /// Wraps the code in the C# builder's template, whatever language was given to the
        /// constructor.
        /// </summary>
        public override string AllCode(string code)
        {
            var builder = new CSharpLinqToEFQueryBuilder();
            builder.SetQuery(code);
            return builder.ToString();
        }

        #endregion

        private string tempAssemblyPath = string.Empty;
        private readonly string machineConfigBackupPath = string.Empty;
        private string machineConfigPath = string.Empty;
        private readonly string contextFile = string.Empty;
        private List<string> files = new List<string>();
        /// <summary>
        /// Holds the compressed generated sources, the object layer first and the views second when
        /// both exist.
        /// </summary>
        private readonly List<string> cacheFiles = new List<string>(2);
        private string file = string.Empty;
        private string ModelName = string.Empty;
        private string tempDir = string.Empty; 
        
        /// <summary>
        /// Only C# fills HeaderCode and FooterCode; other languages leave them as the base class
        /// set them. The background worker is prepared in either case.
        /// </summary>
        public LinqToEFManager(ScriptLanguage lang)
        {
            if (lang == ScriptLanguage.CSharp)
            {
                var builder = new CSharpLinqToEFQueryBuilder();
                HeaderCode = builder.GetHeaderCode();
                FooterCode = builder.GetFooterCode();
            }
            else if (lang == ScriptLanguage.VBNet)
            {                
            }
            InitBackWorker();
        }

        /// <summary>
        /// Deletes only top-level files, then the folder itself. A subfolder or a locked file makes
        /// the delete throw, which is swallowed and leaves the folder in place. tempDir keeps its
        /// value afterwards.
        /// </summary>
        public void CleanResources()
        {
            if (tempDir == string.Empty)
                return;
            try
            {
                if (!Directory.Exists(tempDir))
                    return;

                var files = Directory.GetFiles(tempDir);
                foreach (var f in files)
                    File.Delete(f);
                Directory.Delete(tempDir);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Runs on the background worker. Without a provider it throws before doing any work;
        /// otherwise it initializes, checks machine.config and generates the model unless
        /// cancelled. The finally restores machine.config from the backup whenever isConfigSaved is
        /// set, even when a step throws.
        /// </summary>
        protected override void backWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var info = e.Argument as ThreadInfo;

            if (info.provider == null)
            {
                throw new Exception("Could not generate object entities. Please connect to a data source first.");
            }
            
            backWorker.ReportProgress(10, "Generating Object Entities. It can take seconds or minutes...");
            var result = DoInit(info.provider, info.lang, info.AssPath, info.appPath);
            try
            {
                // Runs before generation because a missing provider factory throws here and stops
                // the whole initialization.
                CheckMachineConfig(info.provider);
                if (!backWorker.CancellationPending)
                    GenerateObjectLayerCode(info.provider);
                // Checked again after generation, so a cancel that arrives during generation still
                // marks the result as cancelled.
                if (backWorker.CancellationPending)
                    e.Cancel = true;
            }
            finally
            {
                if (isConfigSaved)
                    File.Copy(machineConfigBackupPath, machineConfigPath, true);
            }
            e.Result = "Initializing is finished.";
        }
        
        /// <summary>
        /// SQL Server skips the check. For other providers it searches the grandchildren of
        /// machine.config's root for a DbProviderFactories node and needs an entry whose invariant
        /// attribute equals the provider's invariant name exactly, case included. Only the first
        /// such node is searched: if it lacks the entry this throws, and if no such node exists
        /// nothing is thrown.
        /// </summary>
        private void CheckMachineConfig(DatabaseProvider provider)
        {
            isConfigChanged = false;
            isConfigSaved = false;
            if (provider.ProviderType == ProviderType.MSSql)
                return;
            string frameworkDir = GetFrameworkDirectory();
            // Gets the full path to the machine.config file.
            machineConfigPath = Path.Combine(frameworkDir, "config\\machine.config");
            // Loads the machine.config into an XmlDocument.
            var xDoc = new XmlDocument();
            // With no resolver, loading does not fetch external DTDs or entities.
            xDoc.XmlResolver = null;
            xDoc.Load(machineConfigPath);
            // Navigates to the DBProviderFactories node.
            XmlNode rootNode = xDoc.DocumentElement;
            
            foreach (XmlNode node in rootNode.ChildNodes)
            {
                bool found = false;
                foreach (XmlNode innerNode in node.ChildNodes)
                {
                    if (innerNode.Name == "DbProviderFactories")
                    {
                        foreach (XmlNode dataProvider in innerNode.ChildNodes)
                        {
                            if (dataProvider.Attributes != null && dataProvider.Attributes.Count > 0 && dataProvider.Attributes["invariant"] != null && dataProvider.Attributes["invariant"].Value != null && dataProvider.Attributes["invariant"].Value.Equals(provider.DriverInvariantName, StringComparison.Ordinal))
                            {
                                found = true;
                                break;
                            }
                        }
                        if (!found)
                            throw new Exception("Could not find the EF provider '" + provider.DriverName + "' in " + machineConfigPath + " Please install the ADO.NET (EF) driver for " + provider.ProviderType.FirstName());
                        if (found)
                            break;
                    }
                    if (found)
                        break;
                }
                if (found)
                    break;
            }
        }


        /// <summary>
        /// Each call cleans the previous folder and starts in a new temp folder named by ticks. For
        /// a database named Shop, the generator writes Shop.csdl, Shop.msl, Shop.ssdl,
        /// Shop.ObjectLayer.cs and Shop.Views.cs there.
        /// </summary>
        private void GenerateObjectLayerCode(DatabaseProvider provider)
        {           
            try
            {
                if (contextFile.Length > 0)
                    File.Delete(contextFile);
            }
            catch (Exception)
            { }
            ModelName = provider.CurrentDatabase.Name;
            CleanResources();
            tempDir = GetTempWorkPath();
            string fileName = Path.Combine(tempDir, ModelName);
            var generator = new CodeGenarator(this);
            generator.Arguments.OutCsdl = string.Format("{0}.csdl",fileName );
            generator.Arguments.OutMsl = string.Format("{0}.msl", fileName);
            generator.Arguments.OutSsdl = string.Format("{0}.ssdl", fileName);
            generator.Arguments.OutObjectLayerGeneration = string.Format("{0}.ObjectLayer.cs", fileName);
            generator.Arguments.OutViews = string.Format("{0}.Views.cs", fileName);
            generator.Arguments.ConnectionString = string.Format("{0}", provider.GetConnecttionString());
            generator.Arguments.Project = string.Format("{0}", ModelName);
            generator.Arguments.EntityContainer = "DatabaseEntities";
            generator.Arguments.CsdlNamespace = "Cymevio.Database.Objects";
            generator.Arguments.Provider = string.Format("{0}", provider.DriverName);
            generator.Arguments.Mode = ApplicationMode.FullGeneration;
            generator.DoFullGeneration();
            
            string csFilePath = string.Format("{0}.ObjectLayer.cs", fileName);
            string viewsFilePath = string.Format("{0}.Views.cs", fileName);
            // The two C# files are read and compressed into memory, then deleted from disk. The
            // mapping files remain because the connection string refers to them.
            cacheFiles.Clear();
            if (File.Exists(csFilePath))
                cacheFiles.Add(Compress(File.ReadAllText(csFilePath)));
            if (File.Exists(viewsFilePath))
                cacheFiles.Add(Compress(File.ReadAllText(viewsFilePath)));
            try
            {
                if (File.Exists(csFilePath))
                    File.Delete(csFilePath);
                if (File.Exists(viewsFilePath))
                    File.Delete(viewsFilePath);

                // Exceptions from the deletes or the compile are swallowed, so initialization
                // still reports itself finished.
                GenerateTempAssembly();
            }
            catch (Exception)
            { }
        }

        private string GetTempWorkPath()
        {
            // Assigns tempDir as a side effect. Ticks make a new folder name each run, for example
            // CymevioTemp\638000000000000000.
            string tempPath = tempDir = Path.GetTempPath() + @"CymevioTemp\" + DateTime.Now.Ticks;
            if (!Directory.Exists(tempPath))
                Directory.CreateDirectory(tempPath);
            return tempPath;
        }

        private int percent = 10;

        /// <summary>
        /// Percent advances on every call, even for empty lines. It cycles 10, 20 … 90 and then
        /// back to 10, so progress never reports 100.
        /// </summary>
        void process_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.Data) && backWorker != null)
                backWorker.ReportProgress(percent, e.Data);

            percent += 10;
            if( percent >= 100)
                percent = 10;
        }

        /// <summary>
        /// Builds a DLL on disk from the cached sources alone, without debug info. AssemblyPath
        /// takes whatever output path the compiler parameters hold after the compile.
        /// </summary>
        private void GenerateTempAssembly()
        {
            var parms = new CompilerParameters();
            parms.CompilerOptions = "/target:library";
            parms.GenerateExecutable = false;
            parms.GenerateInMemory = false;
            parms.IncludeDebugInformation = false;
            
            var assemblies = InitAssemblies(null,"");
            foreach (var assem in assemblies)
                parms.ReferencedAssemblies.Add(assem);

            List<string> contents = GetSourceFiles("");
            CompilerResults results = compiler.CompileAssemblyFromSource(parms, contents.ToArray());                
            AssemblyPath = parms.OutputAssembly;
            
        }

        /// <summary>
        /// Returns decompressed copies in cache order. queryCode is not added, since ExecuteCode
        /// hands the user code to CompileAssembly separately.
        /// </summary>
        private List<string> GetSourceFiles(string queryCode)
        {
            var contents = new List<string>();
            foreach (var file in cacheFiles)
                contents.Add(Decompress(file));
            return contents;
        }

        /// <summary>
        /// Compiles and executes the string passed in.
        /// </summary>
        /// <param name="code"></param>
        public override ExecuteResultData ExecuteCode(DatabaseProvider provider,string code)
        {
            // Stored before compiling, so the run uses the provider given for this call.
            this.provider = provider;
            var resultData = new ExecuteResultData(); 
            var contents = GetSourceFiles(code);
            var errors = CompileAssembly(contents, code, 0);
            resultData.Errors = errors;
            // With compile errors nothing runs and Message is left untouched.
            if (errors.Count > 0) return resultData;
            string constr = BuildEFConnectionString(provider.GetConnecttionString(), provider.DriverName);
            var args = new List<object>();
            // The invoked code receives this manager and then the entity connection string, in
            // that order.
            args.Add(this);
            args.Add(constr);
            resultData.Message = InvokeExecute(args);
            return resultData;
        }

        /// <summary>
        /// Combines the provider name, the plain connection string and metadata paths built from
        /// the same tempDir and ModelName used during generation. For example, tempDir
        /// …\CymevioTemp\123 and model Shop give …\123\Shop.csdl|…\123\Shop.ssdl|…\123\Shop.msl. It
        /// only works while that folder has not been cleaned.
        /// </summary>
        private string BuildEFConnectionString(string constr, string providerName)
        {                
            var efCstrBuilder = new EntityConnectionStringBuilder();
           
            efCstrBuilder.Provider = providerName;
            efCstrBuilder.ProviderConnectionString = constr;
            string fileName = tempDir + "\\" + ModelName;          
            efCstrBuilder.Metadata = string.Format("{0}.csdl|{0}.ssdl|{0}.msl", fileName); //returns the maaping file

            return efCstrBuilder.ToString();
        }

    }
}
