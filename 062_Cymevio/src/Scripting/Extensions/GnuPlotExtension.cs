/*
 * Runs gnuplot as a child process and turns its output into an in-memory image. Set calls collect
 * gnuplot command lines. Plot starts the program at the given path with redirected standard
 * streams and writes a PNG terminal setting, then the collected lines, then the final command. It
 * then reads all of standard output and decodes it as an Image.
 */
using Cymevio.Common.Utility;
using Cymevio.Core;
using Cymevio.Database.Base;
using Cymevio.Database.Provider;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace Cymevio.Scripting.Extensions
{
    [ExtensionInfo("Plot", "")]
    public class GnuPlotExtension : BaseExtension
    {
        private string gnuPath = @"C:\gnuplot\bin\gnuplot.exe";
        /// <summary>
        /// Holds the lines added by Set; nothing in this class clears it, so they are sent again on
        /// every later Plot call.
        /// </summary>
        private readonly System.Text.StringBuilder sb = new System.Text.StringBuilder();

        public GnuPlotExtension()
        {
            string programFilesPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86);

            if (8 == IntPtr.Size || (!String.IsNullOrEmpty(Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432"))))
            {
                string path2 = Environment.GetEnvironmentVariable("ProgramFiles(x86)");
            }

            string path1 = Environment.GetEnvironmentVariable("ProgramFiles");
        }

        public void SetExePath(string exePath)
        {
            gnuPath = exePath;
        }

        public void Set(string set)
        {
            sb.AppendLine(set);
        }

        public Image Plot(string exePath, string cmd)
        {
            // The path passed here replaces any value from SetExePath or the default.
            gnuPath = exePath;
            using (Process process = new Process())
            {
                process.StartInfo.FileName = gnuPath;
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                process.StartInfo.RedirectStandardInput = true;
                process.StartInfo.RedirectStandardOutput = true;
                process.Start();

                StreamWriter input = process.StandardInput;
                StreamReader output = process.StandardOutput;

                input.WriteLine("set terminal pngcairo size 500,400");

                // AppendLine ends each entry with Environment.NewLine, so splitting on '\n' leaves
                // any '\r' on the line and yields an empty last piece, which the check below
                // skips.
                String[] cmds = sb.ToString().Split('\n');
                foreach (String cmdT in cmds)
                {
                    if (cmdT == String.Empty) continue;
                    input.WriteLine(cmdT);
                }

                input.WriteLine(cmd.Trim(new[] {'"'}));
                // gnuplot has to quit so that its output stream closes; CopyTo reads until end of
                // stream and would otherwise keep waiting.
                input.WriteLine("exit");
                MemoryStream buffer = new MemoryStream();
                output.BaseStream.CopyTo(buffer);
                // CopyTo leaves the position at the end, so the stream is rewound for
                // Image.FromStream to read the PNG from its start.
                buffer.Position = 0;
                Image image = Image.FromStream(buffer);

                input.Dispose();
                output.Dispose();
                process.Close();

                return image;
            }
        }
    }
}
