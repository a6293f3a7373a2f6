/*
 * Generates code files from a zipped template for a chosen set of database tables, on a
 * BackgroundWorker. GenerateCode hands the provider and settings to the worker. DoGenerateCode
 * extracts the template into a fresh temp folder and loads each table's schema.
 * CopyFilesAndFolders then mirrors the template into OutputFolder, with one copy per table for
 * names holding _TableName. ConvertTemplates next rewrites the output per table by expanding field
 * and table blocks. tableList and tableFiles are filled by the copy step and read by the
 * conversion step, so that order must hold. Progress goes out through OnCodeEvent, and the final
 * message or exception through OnCodeResultEvent.
 */
using Cymevio.Common.Util;
using Cymevio.Database.Provider;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Data;

namespace Cymevio.Database.Logic.CodeFactory
{
    public class CodeFactoryManager
    {
        /// <summary>
        /// step is the progress percentage passed to ReportProgress, and msg is its status text.
        /// </summary>
        public delegate void CodeEventHandler(object source, int step, string msg);

        /// <summary>
        /// On success msg holds the finished message and exp is null; on failure msg is empty and
        /// exp is the worker's error.
        /// </summary>
        public delegate void CodeResultEventHandler(object source, string msg, Exception exp);

        /// <summary>
        /// Single worker per manager; it raises the progress and completion events for the whole
        /// run.
        /// </summary>
        private BackgroundWorker backWorker;

        /// <summary>
        /// Schemas for the current run, in the order of settings.TableList.
        /// </summary>
        private List<DataTable> tableList = new List<DataTable>();

        // The table each per-table output file was written for.
        private Dictionary<string, DataTable> tableFiles = new Dictionary<string, DataTable>();

        public CodeFactoryManager()
        {
            InitBackWorker();
        }

        public void InitBackWorker()
        {
            // The null guard keeps repeated calls from subscribing the handlers a second time.
            if (backWorker == null)
            {
                backWorker = new BackgroundWorker();
                backWorker.WorkerReportsProgress = true;
                backWorker.WorkerSupportsCancellation = true;
                backWorker.DoWork += backWorker_DoWork;
                backWorker.RunWorkerCompleted += backWorker_RunWorkerCompleted;
                backWorker.ProgressChanged += backWorker_ProgressChanged;
            }
        }

        public event CodeEventHandler OnCodeEvent;

        public event CodeResultEventHandler OnCodeResultEvent;

        private void backWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The result event is raised without a null check, so its handler must be attached
            // before generation starts.
            if (e.Error == null && e.Result != null)
                OnCodeResultEvent(this, e.Result.ToString(), null);
            else
                OnCodeResultEvent(this, "", e.Error);
        }

        private void backWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            CodeEventHandler handler = OnCodeEvent;
            // Every ReportProgress call in this class passes a string, so UserState is never null
            // here.
            if (handler != null) handler(this, e.ProgressPercentage, e.UserState.ToString());
        }

        private void backWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The ThreadInfo built by GenerateCode.
            var info = e.Argument as ThreadInfo;
            // Any exception inside DoGenerateCode propagates, so the completed message is set
            // only when generation succeeds.
            DoGenerateCode(info.provider, info.settings);
            e.Result = "Code generating successfully finished.";
        }

        private void DoGenerateCode(DatabaseProvider provider, CodeFactorySettings settings)
        {
            backWorker.ReportProgress(10, "Start to generate code...");
            var codeService = CodeServiceFactory.CreateCodeService(settings.TargetLanguage);
            // Each run gets a new folder under the temp path, named from the current tick count,
            // and any TemplateFolder the caller set is overwritten.
            settings.TemplateFolder = Path.Combine(Path.GetTempPath(), DateTime.Now.Ticks.ToString());

            var HasTemplate = false;
            try
            {

                // Extraction happens only for a non-empty TemplateFile; HasTemplate then marks the
                // folder for deletion in the finally block.
                if (settings.TemplateFile != string.Empty)
                {
                    ZipFile.ExtractToDirectory(settings.TemplateFile, settings.TemplateFolder);
                    HasTemplate = true;
                }

                // Schemas are added to tableList, which is cleared first, so each run uses only
                // its own tables.
                tableList.Clear();
                foreach (var file in settings.TableList)
                {
                    // Loads the schema by table name, with an empty string as the first argument.
                    var dataTable = provider.GetTableSchema("", file);
                    tableList.Add(dataTable);
                }

                //get all file and folders, copy the files to target folders
                CopyFilesAndFolders(settings, codeService);

                var index = 0;
                foreach (var dataTable in tableList)
                {
                    // Integer scaling into 0 to 60; with 3 tables the steps are 0, 20 and 40. An
                    // empty TableList skips this loop, so there is no division here.
                    int step = index * 60 / settings.TableList.Count;
                    backWorker.ReportProgress(step, "Generating code for:" + dataTable.TableName);

                    // Each call rewrites every file under OutputFolder, so this loop makes one
                    // full pass over the output per table.
                    ConvertTemplates(dataTable, codeService, settings);
                    index++;
                }
            }
            catch (Exception exp)
            {
                // A bare throw keeps the stack trace; the exception reaches RunWorkerCompleted as
                // e.Error.
                throw;
            }
            finally
            {
                // Errors while deleting the temp folder are swallowed, so they cannot replace the
                // run's result or its original exception.
                try
                {
                    if (HasTemplate == true)
                        Directory.Delete(settings.TemplateFolder, true);
                }
                catch (Exception exp)
                {
                }
            }
        }

        /// <summary>
        /// Walks every extracted template file and writes it into the matching folder under
        /// OutputFolder. A file whose name holds _TableName is written once per loaded table:
        /// _TableName and _ProjectName are replaced in the name, and _TableName in the content.
        /// Each such copy is recorded in tableFiles. Any other file keeps its content as is, with
        /// only _ProjectName replaced in its name.
        /// </summary>
        private void CopyFilesAndFolders(CodeFactorySettings settings, ICodeService codeService)
        {
            var files = Directory.GetFiles(settings.TemplateFolder, "*.*", SearchOption.AllDirectories);
            var index = 0;
            foreach (var file in files)
            {
                var name = Path.GetFileName(file);

                // Scales by table count: with 2 tables the fifth file (index 4) reports 4*30/2 =
                // 60, and an empty TableList makes this integer division throw
                // DivideByZeroException.
                int step = index * 30 / settings.TableList.Count;
                backWorker.ReportProgress(step, "Copying file:" + name);
                var folder = Path.GetDirectoryName(file);

                var outputPath = GetOutputFolder(settings, folder);

                var content = File.ReadAllText(file);

                // StringUtil.IndexOf is used as a bool test for the placeholder in the file name.
                if (StringUtil.IndexOf(name, "_TableName"))
                {
                    foreach (var dataTable in tableList)
                    {
                        var outputName = name;
                        var text = content; // need to load new copy
                        outputName = StringUtil.Replace(outputName, "_TableName", dataTable.TableName);
                        outputName = StringUtil.Replace(outputName, "_ProjectName", settings.ProjectName);
                        text = StringUtil.Replace(text, "_TableName", dataTable.TableName);
                        File.WriteAllText(Path.Combine(outputPath, outputName), text);
                        // The key is a full path, so the lookup in ConvertTemplates, which also
                        // calls Path.GetFullPath, matches it.
                        tableFiles[Path.GetFullPath(Path.Combine(outputPath, outputName))] = dataTable;
                    }
                }
                else
                {
                    // Placeholders in the content of shared files are left for ConvertTemplates to
                    // handle.
                    name = StringUtil.Replace(name, "_ProjectName", settings.ProjectName);
                    File.WriteAllText(Path.Combine(outputPath, name), content);
                }

                index++;
            }
        }

        /// <summary>
        /// Copies only the template files whose path holds neither placeholder, expanding table
        /// blocks in their content. Write failures are swallowed, and index counts only the files
        /// that are copied.
        /// </summary>
        private void ConvertOtherProjectFiles(CodeFactorySettings settings, ICodeService codeService)
        {
            var files = Directory.GetFiles(settings.TemplateFolder, "*.*", SearchOption.AllDirectories);
            var index = 0;
            foreach (var file in files)
            {
                if (!StringUtil.IndexOf(file, "_TableName") && !StringUtil.IndexOf(file, "_ProjectName"))
                {
                    var name = Path.GetFileName(file);

                    int step = index * 30 / settings.TableList.Count;
                    backWorker.ReportProgress(step, "Copying file:" + name);
                    var folder = Path.GetDirectoryName(file);

                    var outputPath = GetOutputFolder(settings, folder);

                    var content = File.ReadAllText(file);

                    var copyPath = Path.Combine(outputPath, name);
                    var text = ConvertTableNames(settings, codeService, content);
                    try
                    {
                        File.WriteAllText(copyPath, text);
                    }
                    catch (System.Exception exp)
                    {
                    }

                    index++;
                }
            }
        }

        /// <summary>
        /// Rewrites the files in OutputFolder in place, including files from earlier runs, except
        /// those written for other tables.
        /// </summary>
        public void ConvertTemplates(DataTable dataTable, ICodeService codeService, CodeFactorySettings settings)
        {
            var files = Directory.GetFiles(settings.OutputFolder, "*.*", SearchOption.AllDirectories);
            foreach (var file in files)
            {
                DataTable owner;
                // Per-table copies are converted only in their own table's pass. Shared files,
                // absent from tableFiles, are converted in every pass. After the first pass their
                // field blocks are already expanded, so they carry the first table's columns.
                if (tableFiles.TryGetValue(Path.GetFullPath(file), out owner) && owner != dataTable)
                    continue;
                var content = File.ReadAllText(file);
                // Field blocks are expanded before table blocks, each with _ProjectName replaced
                // first.
                var text = ConvertTableColumns(settings, codeService, dataTable, content);
                text = ConvertTableNames(settings, codeService, text);
                File.WriteAllText(file, text);
                // Reports a fixed 80 for every converted file.
                backWorker.ReportProgress(80, "Create File:" + file);
            }
        }

        /// <summary>
        /// Maps a template subfolder to its place under OutputFolder. TemplateFolder is replaced by
        /// a space, then the space and leading slashes are trimmed, and _ProjectName is filled in.
        /// With ProjectName Shop, TemplateFolder\src\_ProjectName becomes OutputFolder\src\Shop. A
        /// folder equal to TemplateFolder maps to OutputFolder itself. Missing folders are created.
        /// </summary>
        private static string GetOutputFolder(CodeFactorySettings settings, string fileFolder)
        {
            var outputPath = settings.OutputFolder;
            if (!fileFolder.Equals(settings.TemplateFolder))
            {
                var temp = fileFolder.Replace(settings.TemplateFolder, " ").TrimStart();

                temp = temp.TrimStart('\\', '/');

                temp = StringUtil.Replace(temp, "_ProjectName", settings.ProjectName);

                outputPath = Path.Combine(settings.OutputFolder, temp);
                if (!Directory.Exists(outputPath))
                    Directory.CreateDirectory(outputPath);
            }

            return outputPath;
        }

        /// <summary>
        /// Expands each &lt;foreachfield&gt;…&lt;/foreachfield&gt; block, matched
        /// case-insensitively, into one copy of its inner template per column, each copy ending
        /// with a newline.
        /// </summary>
        private string ConvertTableColumns(
            CodeFactorySettings settings, ICodeService codeService,
            DataTable dataTable, string content)
        {
            content = StringUtil.Replace(content, "_ProjectName", settings.ProjectName);
            // handle for each data field here
            // find <foreachfield> </foreachfield> 
            var index = content.IndexOf("<foreachfield>", StringComparison.OrdinalIgnoreCase);
            while (index != -1)
            {
                // This finds the first closing tag in the whole content, so blocks cannot nest. If
                // no closing tag exists, last is -1 and Substring throws
                // ArgumentOutOfRangeException.
                var last = content.IndexOf("</foreachfield>", StringComparison.OrdinalIgnoreCase);
                var start = index + "<foreachfield>".Length;
                var template = content.Substring(start, last - start);

                // create new data declaration
                var newContent = new StringBuilder();

                foreach (DataColumn column in dataTable.Columns)
                {
                    // Invariant lowercasing, so a column named UserId gives userid.
                    var propertyName = column.ColumnName.ToLowerInvariant();

                    var newLine = template.TrimEnd();
                    newLine = StringUtil.Replace(newLine, "_FieldType", codeService.GetCodeType(column.DataType));
                    // _FieldNameVariable is replaced before _FieldName, because the shorter
                    // placeholder is a prefix of the longer one and would otherwise break it.
                    newLine = StringUtil.Replace(newLine, "_FieldNameVariable", propertyName);
                    newLine = StringUtil.Replace(newLine, "_FieldName", column.ColumnName);
                    // switch the replack value here
                    newLine = StringUtil.Replace(newLine, "//", Environment.NewLine);
                    newLine = StringUtil.Replace(newLine, "<!--", Environment.NewLine);
                    newLine = StringUtil.Replace(newLine, "-->", Environment.NewLine);

                    newContent.AppendLine(newLine);
                }

                // The text before the block loses its trailing whitespace, and the text after the
                // block is trimmed at its end.
                var part1 = content.Substring(0, index).TrimEnd();
                content = part1 + newContent?.ToString() + content.Substring(last + "</foreachfield>".Length).TrimEnd();

                // The search restarts from the start of the rewritten content. The loop ends once
                // no opening tag is left.
                index = content.IndexOf("<foreachfield>", StringComparison.OrdinalIgnoreCase);
            }

            return content;
        }

        /// <summary>
        /// Same expansion for &lt;!--&lt;foreachtable&gt;--&gt; blocks, but it repeats per name in
        /// settings.TableList rather than per loaded schema. The copies are joined with Append, so
        /// only the marker-to-newline replacements separate them.
        /// </summary>
        private string ConvertTableNames(
            CodeFactorySettings settings, ICodeService codeService, string content)
        {
            content = StringUtil.Replace(content, "_ProjectName", settings.ProjectName);
            var index = content.IndexOf("<!--<foreachtable>-->", StringComparison.OrdinalIgnoreCase);
            while (index != -1)
            {
                var last = content.IndexOf("<!--</foreachtable>-->", StringComparison.OrdinalIgnoreCase);
                var start = index + "<!--<foreachtable>-->".Length;
                var template = content.Substring(start, last - start);
                template = template.TrimEnd();
                // create new data declaration
                var newContent = new StringBuilder();

                foreach (var table in settings.TableList)
                {
                    var line = template;
                    line = StringUtil.Replace(line, "_ProjectName", settings.ProjectName);
                    line = StringUtil.Replace(line, "_TableName", table);
                    // switch the replace value here
                    line = StringUtil.Replace(line, "//", Environment.NewLine);
                    line = StringUtil.Replace(line, "<!--", Environment.NewLine);
                    line = StringUtil.Replace(line, "-->", Environment.NewLine);
                    newContent.Append(line);
                }

                var part1 = content.Substring(0, index).TrimEnd();
                content = part1 + newContent + content.Substring(last + "<!--</foreachtable>-->".Length).TrimEnd();
                index = content.IndexOf("<!--<foreachtable>-->", StringComparison.OrdinalIgnoreCase);
            }

            return content;
        }

        /// <summary>
        /// Returns at once; results arrive through the events. RunWorkerAsync throws
        /// InvalidOperationException while a previous run is still busy.
        /// </summary>
        public void GenerateCode(DatabaseProvider provider, CodeFactorySettings settings)
        {
            var ti = new ThreadInfo();
            ti.settings = settings;
            ti.provider = provider;
            backWorker.RunWorkerAsync(ti);
        }
    }

    /// <summary>
    /// Carries the provider and settings into the worker as its single argument.
    /// </summary>
    public class ThreadInfo
    {
        public DatabaseProvider provider;
        public CodeFactorySettings settings;
    }
}
