/*
 * Wraps script query code into full C# source through a query builder, and compiles a library
 * assembly to a given temporary file, referencing the assemblies the engine lists. The constructor
 * sets up the builder and keeps its header and footer code, and AllCode later reuses that same
 * builder instance.
 */
using Cymevio.Scripting.Engine.Net.Builder;
using Cymevio.Scripting.Framework;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Cymevio.Database.Provider;

namespace Cymevio.Scripting.Engine.Net
{
    using Language = Cymevio.Language.Framework.Language;
    public class LinqToDbScriptingEngine : NetScriptingEngine
    {
        public LinqToDbScriptingEngine(Language lang, DatabaseProvider provider) : base(lang, provider)
        {
            // The builder, header and footer are set here only for C#.
            if (lang == Language.CSharp)
            {
                scriptBuilder = new CSharpLinqToDSXQueryBuilder();
                HeaderCode = scriptBuilder.GetHeaderCode();
                FooterCode = scriptBuilder.GetFooterCode();
            }
            InitBackWorkers();
        }

        public override string AllCode(string code)
        {
            // The query must be set on the shared builder before ToString renders the whole script
            // from it.
            scriptBuilder.SetQuery(code);
            return scriptBuilder.ToString();
        }

        public override void GenerateTempAssembly(string tempAssFile)
        {
            var compilerParams = new CompilerParameters();
            compilerParams.CompilerOptions = "/target:library";
            compilerParams.GenerateExecutable = false;
            compilerParams.GenerateInMemory = false;
            compilerParams.IncludeDebugInformation = false;
            compilerParams.OutputAssembly = tempAssFile;
            // Each path returned is added as a referenced assembly of the compilation.
            var arr = InitFullPathOfAssemblies(null, "");
            foreach (string arrStr in arr)
                compilerParams.ReferencedAssemblies.Add(arrStr);

            var sourceList = new List<string>();
            var results = compiler.CompileAssemblyFromSource(compilerParams, sourceList.ToArray());
            // A null path means compilation reported errors; otherwise it is the output file.
            AssemblyPath = results.Errors.HasErrors ? null : compilerParams.OutputAssembly;
        }
    }
}
