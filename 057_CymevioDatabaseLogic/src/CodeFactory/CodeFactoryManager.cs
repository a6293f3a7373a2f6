/*
 * Generates source files for database tables from template files on a background worker, then
 * copies the template folder's other files to the output folder. GenerateCode packs the provider
 * and settings into a ThreadInfo and starts the worker. DoWork runs DoGenerateCode, which loads
 * each listed table's schema, sends it through DoConvert with every .codetemp template, and
 * finishes with CopyOtherFiles. Progress goes out through OnCodeEvent and the outcome through
 * OnCodeResultEvent. Each instance has one worker, so calling GenerateCode again during a run
 * makes RunWorkerAsync throw.
 */
using System;
using System.Text;
using System.IO;
using System.Data;
using System.ComponentModel;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.CodeFactory
{
    public class CodeFactoryManager
    {
        #region CodeEventHandler
        /// <summary>
        /// step carries the worker's progress percentage and msg the text passed to ReportProgress.
        /// </summary>
        public delegate void CodeEventHandler(object source, int step, string msg);
        public event CodeEventHandler OnCodeEvent;

        /// <summary>
        /// Raised once per run: on success msg holds the result text and exp is null; on failure
        /// msg is empty and exp holds the exception.
        /// </summary>
        public delegate void CodeResultEventHandler(object source, string msg, Exception exp);
        public event CodeResultEventHandler OnCodeResultEvent;
        #endregion

        #region BackWorker
        /// <summary>
        /// Created by the constructor and reused for every run; the null guard in InitBackWorker
        /// keeps its handlers from being attached twice.
        /// </summary>
        private BackgroundWorker backWorker = null;
        public CodeFactoryManager()
        {
            this.InitBackWorker();
        }

        public void InitBackWorker()
        {
            if (backWorker == null)
            {
                backWorker = new BackgroundWorker();
                backWorker.WorkerReportsProgress = true;
                backWorker.WorkerSupportsCancellation = true;
                backWorker.DoWork += new DoWorkEventHandler(backWorker_DoWork);
                backWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backWorker_RunWorkerCompleted);
                backWorker.ProgressChanged += new ProgressChangedEventHandler(backWorker_ProgressChanged);
            }
        }

        /// <summary>
        /// OnCodeResultEvent is invoked without a null check, so a handler must be attached before
        /// GenerateCode. e.Error is set when DoWork threw, for example for an unknown language or a
        /// missing template folder.
        /// </summary>
        private void backWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                // It's successfully finished.
                OnCodeResultEvent(this, e.Result.ToString(), null);
            }
            else
            {
                OnCodeResultEvent(this, "", e.Error);
            }
        }

        private void backWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            CodeEventHandler handler = OnCodeEvent;
            if (handler != null) handler(this, e.ProgressPercentage, e.UserState.ToString());
        }

        private void backWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // e.Argument is the ThreadInfo built by GenerateCode; any exception thrown during
            // generation reaches the completed handler as e.Error.
            ThreadInfo tinfo = e.Argument as ThreadInfo;

            DoGenerateCode(tinfo.provider, tinfo.settings);

            e.Result = "Code generating successfully finished.";
        }

        #endregion

        /// <summary>
        /// Progress starts at 10, each table then reports index*60/count, and the copy phase
        /// reports its own 0 to 30 range afterwards.
        /// </summary>
        private void DoGenerateCode(DatabaseProvider provider, CodeFactorySettings settings)
        {
            backWorker.ReportProgress(10, "Start to generate code...");
            ICodeService codeService = CodeServiceFactory.CreateCodeService(settings.TargetLanguage);

            int index = 0;
            foreach (String tableName in settings.tableList)
            {
                // Integer division: with 5 tables the steps are 0, 12, 24, 36 and 48. An empty
                // list skips the loop, so the count is never zero here.
                int progress = index * 60 / settings.tableList.Count;
                backWorker.ReportProgress(progress, "Generating code for:" + tableName);

                DataTable dataTable = provider.InitTableSchema(tableName);
                ConvertTemplate(dataTable, codeService, settings);
                index++;
            }

            CopyOtherFiles(settings);
        }

        /// <summary>
        /// Copies every file under the template folder except .codetemp templates into the output
        /// folder, keeping the subfolder layout and overwriting existing files.
        /// </summary>
        private void CopyOtherFiles(CodeFactorySettings settings)
        {

            int fileIndex = 0;

            string[] files = Directory.GetFiles(settings.templateFolder, "*.*", SearchOption.AllDirectories);

            foreach(String item in files)
            {
                if(item.EndsWith(".codetemp", StringComparison.OrdinalIgnoreCase)==true)
                {
                    continue;
                }

                String destPath = settings.outputFolder;
               
                string filename = Path.GetFileName(item);
                // files.Length also counts the skipped templates. With 10 files, the file copied
                // at fileIndex 4 reports 4*30/10 = 12.
                int procress = fileIndex * 30 / files.Length;
                backWorker.ReportProgress(procress, "Copying file:" + filename);

                string directory = Path.GetDirectoryName(item);
                if (directory.Equals(settings.templateFolder) != true)
                {
                    // Replacing the root with a space and trimming strips the root. For example,
                    // root C:\tpl and folder C:\tpl\sub give \sub, which is appended by plain
                    // concatenation to give C:\out\sub.
                    string relativeFolder = directory.Replace(settings.templateFolder, " ").TrimStart();
                    destPath += relativeFolder;
                    if (Directory.Exists(destPath) == false)
                        Directory.CreateDirectory(destPath);
                }

                string newFilePath = Path.Combine(destPath, filename);
                File.Copy(item, newFilePath,true);

                fileIndex++;
            }
        }

        /// <summary>
        /// Runs every template under the template folder for one table, writing each result into
        /// the matching output subfolder, which is built the same way as in CopyOtherFiles.
        /// </summary>
        public void ConvertTemplate(DataTable dataTable, ICodeService codeService ,CodeFactorySettings settings)
        {
            string[] files = Directory.GetFiles(settings.templateFolder, "*.codetemp", SearchOption.AllDirectories);
            foreach (String item in files)
            {
                String destPath = settings.outputFolder;

                string directory = Path.GetDirectoryName(item);
                if (directory.Equals(settings.templateFolder) != true)
                {
                    string relativeFolder = directory.Replace(settings.templateFolder, " ").TrimStart();
                    destPath += relativeFolder;


                    if (Directory.Exists(destPath) == false)
                        Directory.CreateDirectory(destPath);
                }

                DoConvert(codeService, dataTable, item, destPath);
            }
        }

        /// <summary>
        /// Reads one template, picks the output name, fills in the table and column placeholders,
        /// and writes the result as UTF-8 under outputPath.
        /// </summary>
        private void DoConvert(ICodeService codeService, DataTable dataTable, String templatePath, String outputPath)
        {
            string htmlText="";
            using (StreamReader sr = new StreamReader(templatePath))
            {
                htmlText = sr.ReadToEnd();
            }

            String fileName = dataTable.TableName;

            string fileNameTag ="<filename>";
            int fileNameIndex = htmlText.IndexOf(fileNameTag, StringComparison.OrdinalIgnoreCase);
            int endFileNameIndex = htmlText.IndexOf("</filename>", StringComparison.OrdinalIgnoreCase);
            if (fileNameIndex != -1)
            {

                int startFileNameIndex = fileNameIndex + fileNameTag.Length;
                fileName = htmlText.Substring(startFileNameIndex, endFileNameIndex - startFileNameIndex);

                // endFileNameIndex + 10 + 1 skips the 11-character closing tag. TrimStart then
                // drops the line break after it, so the removed tag leaves no blank line.
                htmlText = htmlText.Substring(0, fileNameIndex) + htmlText.Substring(endFileNameIndex + fileNameTag.Length + 1).TrimStart();
            }

            // Spaces become underscores before $TableName is filled in, so "$TableName Dao" for
            // table Users gives Users_Dao, while spaces inside the table name itself survive.
            fileName = fileName.Replace(" ", "_").Replace("$TableName", dataTable.TableName);

            string outputString = htmlText.Replace("$TableName", dataTable.TableName);

            string foreachTag = "<foreachfield>";

            int forEachIndex = outputString.IndexOf(foreachTag, StringComparison.OrdinalIgnoreCase);
          

            // Each pass expands the first block and searches again from the start. A block ends at
            // the first closing tag found, so blocks cannot nest.
            while (forEachIndex != -1)
            {
                int forEachEndIndex = outputString.IndexOf("</foreachfield>", StringComparison.OrdinalIgnoreCase);

                int foreachStartIndex = forEachIndex + foreachTag.Length;
                string forEachContent = outputString.Substring(foreachStartIndex, forEachEndIndex - foreachStartIndex);

                StringBuilder sb = new StringBuilder();
                foreach (DataColumn item in dataTable.Columns)
                {
                    String nameVariable = item.ColumnName.ToLowerInvariant();

                    string replaceForEachContent = forEachContent;
                    // $FieldNameVariable must be replaced before $FieldName, because $FieldName is
                    // its prefix. In the other order, column Id would turn $FieldNameVariable into
                    // IdVariable.
                    replaceForEachContent=replaceForEachContent.Replace("$FieldType", codeService.GetCodeType(item.DataType));
                    replaceForEachContent=replaceForEachContent.Replace("$FieldNameVariable", nameVariable);
                    replaceForEachContent=replaceForEachContent.Replace("$FieldName", item.ColumnName);

                    sb.Append(replaceForEachContent);
                }


                // A table with no columns yields an empty string here, so the block is simply
                // removed.
                outputString = outputString.Substring(0, forEachIndex) + sb.ToString() +
                    outputString.Substring(forEachEndIndex + "</foreachfield>".Length);

                forEachIndex = outputString.IndexOf(foreachTag, StringComparison.OrdinalIgnoreCase);
            }

            string newFilePath = Path.Combine(outputPath, fileName + codeService.GetFileExtension);
            using (StreamWriter sw = new StreamWriter(newFilePath, false, Encoding.UTF8))
            {
                sw.Write(outputString);
            }
        }

        public void GenerateCode(DatabaseProvider provider, CodeFactorySettings settings)
        {
            ThreadInfo tinfo = new ThreadInfo();
            tinfo.settings = settings;
            tinfo.provider = provider;
            backWorker.RunWorkerAsync(tinfo);
        }
    }
}
