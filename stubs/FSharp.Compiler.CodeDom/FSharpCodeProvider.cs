// Stand-in for the F# CodeDOM provider (Microsoft.FSharp.Compiler.CodeDom and FSharp.Compiler.CodeDom): compiles by running the F# compiler (fsc on PATH) and reads its errors back.
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Microsoft.FSharp.Compiler.CodeDom
{
    public class FSharpCodeProvider : CodeDomProvider
    {
        public override string FileExtension => "fs";

        [Obsolete]
        public override ICodeCompiler CreateCompiler() => new FSharpCompiler();

        /// <summary>
        /// CreateGenerator throws in this stub, while the real F# CodeDOM provider also generates
        /// F# source from CodeDOM trees.
        /// </summary>
        [Obsolete]
        public override ICodeGenerator CreateGenerator() => throw new NotSupportedException("The F# provider here only compiles.");
    }

    class FSharpCompiler : ICodeCompiler
    {
        public CompilerResults CompileAssemblyFromSource(CompilerParameters options, string source) => CompileAssemblyFromSourceBatch(options, new[] { source });

        public CompilerResults CompileAssemblyFromSourceBatch(CompilerParameters options, string[] sources)
        {
            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "fsc-" + Guid.NewGuid().ToString("N"))).FullName;
            var files = sources.Select((s, i) => Path.Combine(dir, i + ".fs")).ToArray();
            for (var i = 0; i < files.Length; i++)
                File.WriteAllText(files[i], sources[i]);
            return CompileAssemblyFromFileBatch(options, files);
        }

        public CompilerResults CompileAssemblyFromFile(CompilerParameters options, string fileName) => CompileAssemblyFromFileBatch(options, new[] { fileName });

        public CompilerResults CompileAssemblyFromFileBatch(CompilerParameters options, string[] fileNames)
        {
            var results = new CompilerResults(options.TempFiles);
            var output = options.OutputAssembly;
            if (string.IsNullOrEmpty(output))
                output = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(fileNames[0])), "out" + (options.GenerateExecutable ? ".exe" : ".dll"));
            var args = $"--nologo {(options.GenerateExecutable ? "" : "-a")} -o:\"{output}\" {options.CompilerOptions} "
                + string.Concat(options.ReferencedAssemblies.Cast<string>().Select(r => $"-r:\"{r}\" "))
                + string.Join(" ", fileNames.Select(f => $"\"{f}\""));
            var info = new ProcessStartInfo("fsc", args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, CreateNoWindow = true };
            try
            {
                using (var process = Process.Start(info))
                {
                    var error = process.StandardError.ReadToEndAsync();
                    var text = process.StandardOutput.ReadToEnd() + error.Result;
                    process.WaitForExit();
                    results.NativeCompilerReturnValue = process.ExitCode;
                    foreach (Match m in Regex.Matches(text, @"^(.*)\((\d+),(\d+)\): (error|warning) (\w+): (.*)$", RegexOptions.Multiline))
                        results.Errors.Add(new CompilerError(m.Groups[1].Value, int.Parse(m.Groups[2].Value), int.Parse(m.Groups[3].Value), m.Groups[5].Value, m.Groups[6].Value.TrimEnd()) { IsWarning = m.Groups[4].Value == "warning" });
                    if (process.ExitCode != 0 && !results.Errors.HasErrors)
                        results.Errors.Add(new CompilerError { ErrorText = text.Trim() });
                }
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                results.Errors.Add(new CompilerError { ErrorText = "The F# compiler (fsc) could not be started: " + ex.Message });
            }
            if (!results.Errors.HasErrors)
                results.PathToAssembly = output;
            return results;
        }

        /// <summary>
        /// Compiling from CodeDOM trees is not supported here; the real provider turns the tree
        /// into F# and compiles it.
        /// </summary>
        public CompilerResults CompileAssemblyFromDom(CompilerParameters options, CodeCompileUnit compilationUnit) => throw new NotSupportedException();

        public CompilerResults CompileAssemblyFromDomBatch(CompilerParameters options, CodeCompileUnit[] compilationUnits) => throw new NotSupportedException();
    }
}

namespace FSharp.Compiler.CodeDom
{
    public class FSharpCodeProvider : Microsoft.FSharp.Compiler.CodeDom.FSharpCodeProvider
    {
    }
}
