/*
 * Runs rendered script content through an external program and collects its results into a
 * DataSet. Run writes ContentRendered to a temp file and starts binPath, or GetExePath when
 * binPath is empty. The argument line comes from GetProcessArgs or from the caller's format
 * string. Standard error goes to the Errors list and table, and standard output goes to an Outputs
 * table. Subclasses supply the arguments and may override naming, path and the PostProcessRun
 * hook.
 */
using Cymevio.Business.Logic.Renderer;
using Cymevio.Database.Objects;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace Cymevio.Scripting.Engine.Interpreter
{
    public abstract class InterpreterScriptRenderer : ScriptRenderer
    {
        /// <summary>
        /// Filled by Run: one entry per non-null standard error line, blank ones included, plus one
        /// for any exception.
        /// </summary>
        public List<CompilerErrorData> Errors;
        public DataSet ResultDataSet;
        public string File_Extension = "";
        public string Args = "";
        public string InputFile = string.Empty;

        public InterpreterScriptRenderer() : base()
        {
            AddElement("DataPrint", "<", "", ">", AttributesDict, "/", false);
        }

        /// <summary>
        /// Returns the expression as is for every element name; the attributes are ignored.
        /// </summary>
        protected override string RenderCustomElement(string element, string[] attDic, string expression)
        {
            // DataPrint 
            return expression;
        }

        /// <summary>
        /// Clears and refills resultds; the returned text holds "Exited" from the exit event or, on
        /// failure, the exception details.
        /// </summary>
        public string Run(DataSet resultds, string binPath, string args, string fileExt)
        {
            ResultDataSet = resultds;
            resultds.Tables.Clear();
            Errors = new List<CompilerErrorData>();

            OutputContent = string.Empty;

            StringBuilder result = new StringBuilder();
            DataTableEx errorTable = new DataTableEx("Errors");
            errorTable.Columns.Add(new System.Data.DataColumn("Id", typeof(int)));
            errorTable.Columns.Add(new System.Data.DataColumn("Message", typeof(string)) { MaxLength = int.MaxValue });
            // Added up front, so the Errors table is present even when the process never starts.
            resultds.Tables.Add(errorTable);

            DataTableEx outTable = new DataTableEx("Outputs");
            outTable.Columns.Add(new System.Data.DataColumn("Id", typeof(int)));
            outTable.Columns.Add(new System.Data.DataColumn("Content", typeof(string)) { MaxLength = int.MaxValue });

            string path = "";

            try
            {
                // put source to temp file
                InputFile = Cymevio.Common.IO.TempFileHelper.CreateTmpFile(true);

                // fileExt is appended as given, so it needs its own dot: ".py" gives the temp name
                // plus ".py".
                InputFile = GetTempFile(InputFile, fileExt);

                File.WriteAllText(InputFile, ContentRendered);

                if (binPath == string.Empty) binPath = GetExePath();

                path = GetProcessPath(binPath);

                string ar = GetProcessArgs(binPath, args);

                // A non-empty args replaces GetProcessArgs' result as a format string where {0}
                // becomes binPath, so "{0} -q" with binPath "tool" gives "tool -q". Other braces
                // make string.Format throw, and the catch below records that.
                if (!string.IsNullOrEmpty(args))
                {
                    ar = string.Format(args, binPath);
                }

                ProcessStartInfo processStart = new ProcessStartInfo(path, ar);
                processStart.RedirectStandardInput = false;
                processStart.RedirectStandardOutput = true;
                processStart.RedirectStandardError = true;
                processStart.UseShellExecute = false;
                processStart.CreateNoWindow = true;

                using (Process cmdline = new Process())
                {
                    cmdline.StartInfo = processStart;

                    cmdline.EnableRaisingEvents = true;
                    cmdline.ErrorDataReceived += (sender, e) =>
                    {
                        if (e.Data != null)
                        {

                            var cError = new CompilerErrorData("", -1, -1, "", e.Data);
                            Errors.Add(cError);
                            var str = e.Data.ToString();
                            str = str.Trim();
                            str = str.TrimStart(' ');

                            // Lines that are blank after trimming still count in Errors but get no
                            // table row.
                            if (str != string.Empty)
                            {
                                var eRow = errorTable.NewRowAndAdd();
                                eRow["Id"] = errorTable.Rows.Count + 1;
                                eRow["Message"] = str;
                            }
                        }
                    };

                    cmdline.Exited += (sender, e) => 
                    {
                        result.AppendLine("Exited");
                    };

                    cmdline.OutputDataReceived += (sender, e) =>
                    {
                        if (e.Data != null)
                        {
                            var nRow = outTable.NewRowAndAdd();
                            nRow["Id"] = outTable.Rows.Count + 1;
                            nRow["Content"] = e.Data.ToString();
                        }
                    };

                    cmdline.Start();
                    cmdline.BeginErrorReadLine();
                    cmdline.BeginOutputReadLine();
                    // The parameterless overload also waits for the asynchronous readers to
                    // finish, so both tables are complete afterwards.
                    cmdline.WaitForExit();
                }

                // Outputs is attached only when the process wrote to standard output.
                if (outTable.Rows.Count > 0) resultds.Tables.Add(outTable);

                PostProcessRun();

                GetPlots(resultds);
                GetOutputFiles(resultds);

                return result.ToString();
            }
            catch (Exception ex)
            {
                var cError = new CompilerErrorData("", -1, -1, "", "Program:" + binPath + "Message:" + ex.ToString());
                Errors.Add(cError);
                // Failures writing the file, formatting args or starting the process end here, and
                // Run returns this text instead of throwing.
                result.Append("R failed to compute. Output: " + result?.ToString() + "Exception:" + ex.ToString());
            }
            finally
            {
                if (!string.IsNullOrWhiteSpace(InputFile))
                {
                    Cymevio.Common.IO.TempFileHelper.DeleteTmpFile(InputFile, false);
                }
            }

            return result.ToString();
        }

        public virtual void PreProcessRun() { }
        public virtual void PostProcessRun() { }

        public virtual string GetTempFile(string tempFile, string fileExt)
        {
            if (fileExt == "") return tempFile;
            else return tempFile + fileExt;
        }

        public virtual string GetProcessPath(string binPath)
        {
            // Process quotes the file name itself on Windows; Mono starts the file as named, so
            // the path is passed unquoted.
            return binPath;
        }

        /// <summary>
        /// Empty by default; override it so Run has an executable when binPath is empty.
        /// </summary>
        public virtual string GetExePath()
        {
            return "";
        }

        /// <summary>
        /// Run discards this result whenever its args parameter is non-empty.
        /// </summary>
        public abstract string GetProcessArgs(string binPath, string args);
    }
}
