/*
 * Compiles F# script source in memory with the F# CodeDom provider, then runs it by reflection.
 * CompileAssembly references the host's assemblies and any the script names, compiles only the
 * cleaned script text, and on success creates an instance of the script's nested ScriptEngine
 * type. InvokeExecute then calls Main on that instance, so it depends on a successful compile
 * having set evaluatorType and the inherited linqEngine. Compile errors come back as a list, and
 * runtime exceptions come back as a message string.
 */
using System.Collections.Generic;
using System.CodeDom.Compiler;
using global::FSharp.Compiler.CodeDom;
using System;
using System.ComponentModel.Composition;
using Cymevio.Database.Provider;
using Cymevio.Scripting.Engine;
using Cymevio.Scripting.Framework;

namespace Cymevio.Scripting.Engine.Net {
  using Language = Cymevio.Language.Framework.Language;
  public class FSharpScriptEngine : NetScriptingEngine {
    Language slang;

    public FSharpScriptEngine(Language slang, DatabaseProvider provider) : base(slang, provider) {
      this.provider = provider;
      this.slang = slang;
    }

    public override bool FullScript { get; set; }

    public override CodeDomProvider GetCodeProvider() {
      return new FSharpCodeProvider();
    }

    /// <summary>
    /// Set only by a successful CompileAssembly; InvokeExecute calls members on it.
    /// </summary>
    Type evaluatorType;

    public override List<CompilerErrorData> CompileAssembly(List<string> sourceFiles, string code, int header) {
      // The incoming header offset is replaced by zero, so GetErrors reports error positions as
      // they are in the script text.
      header = 0;
      var codeProvider = new FSharpCodeProvider();
      System.CodeDom.Compiler.CompilerParameters CompilerParams = new System.CodeDom.Compiler.CompilerParameters();

      try {
        // Builds a library DLL for x86 with optimization; debug information is switched off below.
        CompilerParams.CompilerOptions = "/target:library /platform:x86 /optimize";
        CompilerParams.GenerateInMemory = true;
        CompilerParams.GenerateExecutable = false;
        CompilerParams.IncludeDebugInformation = false;

        // The base class resolves these full-path references from appPath;
        // AddCustomAssembliesFullPath contributes FSharp.Core to this list.
        var fullPathAsmList = InitFullPathOfAssemblies(null, base.appPath);
        foreach (var item in fullPathAsmList) {
          CompilerParams.ReferencedAssemblies.Add(item);
        }

        // Assemblies that the script itself names are added on top of the host's set.
        string[] refs = Scripting.Engine.ScriptingHelper.ExtractReferences(code);
        foreach (var item in refs) {
          CompilerParams.ReferencedAssemblies.Add(item);
        }

        var depnum = 4;
        string depth = new string(' ', depnum);
        // F# rejects tab characters in indentation-sensitive code, so each tab becomes four
        // spaces; for example "\tlet y = 1" compiles as "    let y = 1".
        string clearCode = code.Replace("\t", depth);

        // The caller's list is emptied and refilled, so only this cleaned source is compiled and
        // the caller sees it afterwards.
        sourceFiles.Clear();
        sourceFiles.Add(clearCode);

        var compileResult = codeProvider.CompileAssemblyFromSource(CompilerParams, sourceFiles.ToArray());

        var serrorList = new List<CompilerErrorData>(compileResult.Errors.Count);
        if (compileResult.Errors.HasErrors) {
          serrorList = GetErrors(compileResult, header);
        }
        else {

          var parameters = new List<object>();
          parameters.Add(this);
          parameters.Add(provider);
          assembly = compileResult.CompiledAssembly;
          // The script must define type ScriptEngine nested in a module Cymevio.Scripting;
          // otherwise GetType returns null and CreateInstance throws.
          evaluatorType = assembly.GetType("Cymevio.Scripting+ScriptEngine");
          // CreateInstance with no arguments needs a public parameterless constructor on the
          // script's type.
          linqEngine = Activator.CreateInstance(evaluatorType);
        }
        return serrorList;
      }
      finally {
        codeProvider.Dispose();
        CompilerParams = null;
      }
    }

    /// <summary>
    /// Passes codeParams as Main's arguments. It returns an empty string when Main completes and
    /// the exception's message when Main throws.
    /// </summary>
    public override object InvokeExecute(List<object> codeParams) {
      string ret = string.Empty;

      try {
        evaluatorType.InvokeMember("Main",
                                          System.Reflection.BindingFlags.InvokeMethod,
                                          null,
                                          linqEngine,
                                          codeParams.ToArray());
      }
      catch (Exception ex) {
        ret = GetExceptionMessage(ex);
      }
      return ret;
    }

    public override void GenerateTempAssembly(string assPath) {

    }

    public override void AddCustomAssembliesFullPath(ref List<string> fullPathAsmList) {
      // The location of the assembly that holds an F# core attribute, which is FSharp.Core, lets
      // compiled scripts resolve F# core types.
      fullPathAsmList.Add(typeof(Microsoft.FSharp.Core.ClassAttribute).Assembly.Location);
    }

    public override void AddCustomAssemblies(ref List<string> assList) {
      // These are added by file name only, unlike the full-path list above.
      assList.Add("System.Windows.Forms.DataVisualization.dll");
      assList.Add("Cymevio.Scripting.Extensions.dll");
    }
  }
}
