// Stand-in for R.NET's REngine: runs R (R_HOME/bin/R, else R on PATH) as a child process and keeps one R session per engine.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using RDotNet.Devices;

namespace RDotNet
{
    public class REngine : IDisposable
    {
        // Evaluates a file of R code in the global environment, keeps the value as .rn$<id> and
        // writes its kind and values to a file.
        const string Helper = @".rn <- new.env()
.rn$e <- function(src, id, out) {
  con <- file(out, 'w', encoding = 'UTF-8')
  tryCatch({
    v <- eval(parse(src, encoding = 'UTF-8'), globalenv())
    assign(id, v, envir = .rn)
    writeLines('OK', con)
    if (is.function(v)) writeLines('F', con)
    else if (is.data.frame(v)) writeLines(c('D', length(v)), con)
    else if (is.list(v)) writeLines(c('L', length(v)), con)
    else if (is.double(v)) writeLines(c('N', sprintf('%.17g', v)), con)
    else if (is.integer(v) || is.logical(v)) writeLines(c('I', as.integer(v)), con)
    else writeLines('X', con)
  }, error = function(err) writeLines(c('ERR', conditionMessage(err)), con))
  close(con)
}
options(device = function(...) pdf(NULL))";
        static REngine instance;
        readonly string dir = Path.Combine(Path.GetTempPath(), "rdotnet-" + Guid.NewGuid().ToString("N"));
        readonly List<GraphicsDeviceAdapter> devices = new List<GraphicsDeviceAdapter>();
        Process process;
        int count;
        bool disposed;

        /// <summary>
        /// The id is ignored and the engine is not kept, so GetInstance will not return it, whereas
        /// R.NET keeps the engine it creates.
        /// </summary>
        public static REngine CreateInstance(string id)
        {
            return new REngine();
        }

        public static REngine GetInstance()
        {
            // This returns an engine that still needs Initialize, while R.NET's GetInstance
            // initializes R by default.
            return instance ?? (instance = new REngine());
        }

        public bool IsRunning => process != null && !process.HasExited;

        public bool IsInvalid => process == null;

        public bool IsClosed => disposed;

        public void Initialize()
        {
            if (process != null)
                return;
            var home = Environment.GetEnvironmentVariable("R_HOME");
            var info = new ProcessStartInfo(string.IsNullOrEmpty(home) ? "R" : Path.Combine(home, "bin", "R"), "--vanilla -s")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                StandardOutputEncoding = Encoding.UTF8,
                CreateNoWindow = true
            };
            try
            {
                process = Process.Start(info);
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException("R could not be started: " + ex.Message, ex);
            }
            Directory.CreateDirectory(dir);
            process.StandardInput.NewLine = "\n";
            Run(Helper, "NULL");
        }

        public SymbolicExpression Evaluate(string statement)
        {
            var name = "v" + (++count);
            var src = Path.Combine(dir, "in.R");
            var output = Path.Combine(dir, "out.txt");
            File.WriteAllText(src, statement, new UTF8Encoding(false));
            var open = Run($".rn$e('{Escape(src)}', '{name}', '{Escape(output)}')", "dev.list()");
            foreach (var device in devices.ToArray())
            {
                if (!open.Contains(device.Number))
                {
                    devices.Remove(device);
                    device.Replay();
                }
            }
            var lines = File.ReadAllLines(output, Encoding.UTF8);
            if (lines[0] == "ERR")
                throw new EvaluationException(string.Join(Environment.NewLine, lines.Skip(1)));
            var expr = ".rn$" + name;
            // Logical values come back as an IntegerVector of 0 and 1, and character vectors as a
            // bare SymbolicExpression with no values, where R.NET has LogicalVector and
            // CharacterVector.
            switch (lines[1])
            {
                case "N": return new NumericVector(this, expr, lines.Skip(2).Select(ParseDouble).ToArray());
                case "I": return new IntegerVector(this, expr, lines.Skip(2).Select(s => s == "NA" ? int.MinValue : int.Parse(s, CultureInfo.InvariantCulture)).ToArray());
                case "L": return new GenericVector(this, expr, int.Parse(lines[2], CultureInfo.InvariantCulture));
                case "D": return new DataFrame(this, expr, int.Parse(lines[2], CultureInfo.InvariantCulture));
                case "F": return new Function(this, expr);
                default: return new SymbolicExpression(this, expr);
            }
        }

        public SymbolicExpression GetSymbol(string name)
        {
            return Evaluate($"get('{Escape(name)}', envir = globalenv())");
        }

        public void SetSymbol(string name, SymbolicExpression expression)
        {
            Evaluate($"assign('{Escape(name)}', {expression.Expression}, envir = globalenv()); invisible(NULL)");
        }

        public NumericVector CreateNumericVector(IEnumerable<double> vector)
        {
            var items = vector.Select(d => double.IsNaN(d) ? "NaN" : double.IsInfinity(d) ? (d > 0 ? "Inf" : "-Inf") : d.ToString("R", CultureInfo.InvariantCulture));
            return (NumericVector)Evaluate("as.numeric(c(" + string.Join(",", items) + "))");
        }

        internal int OpenDevice(GraphicsDeviceAdapter device, string call)
        {
            var open = Run(call, "dev.cur()");
            devices.Add(device);
            return open[0];
        }

        internal string TempFile(string name)
        {
            return Path.Combine(dir, name);
        }

        // Sends R code to the session, then has R print a marker line with the numbers of marker.
        List<int> Run(string code, string marker)
        {
            if (!IsRunning)
                throw new InvalidOperationException("R is not running.");
            process.StandardInput.WriteLine(code);
            process.StandardInput.WriteLine($"cat('\\001', {marker}, '\\n')");
            process.StandardInput.Flush();
            string text;
            while ((text = process.StandardOutput.ReadLine()) != null)
            {
                if (text.StartsWith("\u0001"))
                    return text.Substring(1).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();
                Console.WriteLine(text);
            }
            throw new InvalidOperationException("R has stopped.");
        }

        static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("'", "\\'");
        }

        static double ParseDouble(string s)
        {
            switch (s)
            {
                // NA and NaN both become double.NaN and can't be told apart, while R.NET keeps R's
                // distinct NA value.
                case "NA":
                case "NaN": return double.NaN;
                case "Inf": return double.PositiveInfinity;
                case "-Inf": return double.NegativeInfinity;
                default: return double.Parse(s, CultureInfo.InvariantCulture);
            }
        }

        public void Dispose()
        {
            if (disposed)
                return;
            disposed = true;
            if (IsRunning)
            {
                process.StandardInput.WriteLine("q('no')");
                process.StandardInput.Close();
                process.WaitForExit(5000);
            }
            if (Directory.Exists(dir))
                Directory.Delete(dir, true);
            if (instance == this)
                instance = null;
        }
    }

    // An error R raised while evaluating.
    public class EvaluationException : Exception
    {
        public EvaluationException(string message) : base(message)
        {
        }
    }
}
