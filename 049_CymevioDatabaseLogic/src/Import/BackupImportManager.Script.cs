/*
 * Handles backups and data files made of script text. It checks whether a zip backup holds
 * scripts, and it replays a .sql or .jql file line by line. Lines are gathered into statements
 * that end with the current delimiter, and each statement goes to the provider as an SQL or JQL
 * insert. A failed statement is recorded as text and does not stop the import.
 */
using System;
using System.IO;
using System.Text;
using Cymevio.Database.Logic.Backup;
using Cymevio.Database.Provider;
using Ionic.Zip;

namespace Cymevio.Database.Logic.Import
{
    // Script backups: a .sql/.jql data file runs statement by statement (DELIMITER aware).
    public partial class BackupImportManager
    {
        // The backup dialog's backups (SqlBackupService) hold schema and data scripts, whatever the
        // engine; only a MetaInfo of type File names an engine backup file inside the zip.
        private bool IsScriptBackup(string backupFile)
        {
            // A file that is not a zip is never a script backup, and its meta info is not read.
            if (!ZipFile.IsZipFile(backupFile))
                return false;
            using (var stream = new MemoryStream())
            {
                ExtractFile(backupFile, MetaInfo.MetaInfoFile, stream);
                // Every backup type other than File counts as a script backup.
                return MetaInfo.Deserialize(stream).BackupType != MetaInfo.DbBackupType.File;
            }
        }

        private static bool IsScriptFile(string filePath)
        {
            string ext = Path.GetExtension(filePath);
            // The comparison ignores case, so ".SQL" qualifies. A file without an extension gives
            // an empty string and is rejected.
            return ext.Equals(".sql", StringComparison.OrdinalIgnoreCase) || ext.Equals(".jql", StringComparison.OrdinalIgnoreCase);
        }

        private string ImportData(DatabaseProvider provider, string tableName, string filePath, string dataFormat)
        {
            string fileExt = Path.GetExtension(filePath);
            bool isSQL = fileExt.Equals(".sql", StringComparison.OrdinalIgnoreCase);
            bool isJQL = fileExt.Equals(".jql", StringComparison.OrdinalIgnoreCase);
            // The extension decides first. dataFormat is read only when the extension is neither
            // .sql nor .jql, for example "rows.txt" with "sql" runs as SQL. When neither matches,
            // isSQL stays false and statements go through the JQL insert.
            if (!(isSQL || isJQL))
            {
                isSQL = dataFormat.Equals("SQL", StringComparison.OrdinalIgnoreCase);
                isJQL = dataFormat.Equals("JQL", StringComparison.OrdinalIgnoreCase);
            }
            string delimiter = ";";
            var sb = new StringBuilder();
            var statement = new StringBuilder();
            // j counts statements since the last progress report and num counts all statements.
            // percent steps 1, 6, …, 91 and then wraps back to 1, because 96 exceeds 95.
            int j = 1, percent = 1, num = 0;
            using (var sr = new StreamReader(filePath, true))
            {
                string cmdText;
                while ((cmdText = sr.ReadLine()) != null)
                {
                    cmdText = cmdText.Trim();
                    // A line is skipped only when it starts with a comment marker. Trailing
                    // comments stay in the statement.
                    if (cmdText.Length == 0 || cmdText.StartsWith("--") || cmdText.StartsWith("#"))
                        continue;
                    if (cmdText.StartsWith("DELIMITER", StringComparison.OrdinalIgnoreCase))
                    {
                        // "DELIMITER $$" makes "$$" the end marker. Any lines gathered before it
                        // are dropped.
                        delimiter = cmdText.Substring("DELIMITER".Length).Trim();
                        statement.Clear();
                        continue;
                    }
                    statement.AppendLine(cmdText);
                    // A statement can span several lines and ends at the first trimmed line that
                    // ends with the delimiter. The delimiter stays in the text sent to the
                    // provider.
                    if (!cmdText.EndsWith(delimiter))
                        continue;
                    ExecuteStatement(provider, sb, tableName, statement.ToString(), isSQL);
                    statement.Clear();
                    if (j >= step)
                    {
                        backWorker.ReportProgress(percent, "Importing:" + num);
                        percent = percent + 5 > 95 ? 1 : percent + 5;
                        j = 0;
                    }
                    j++;
                    num++;
                }
            }
            // Lines left without a closing delimiter run as one last statement. Only this path
            // reports 100 percent.
            if (statement.Length > 0)
            {
                ExecuteStatement(provider, sb, tableName, statement.ToString(), isSQL);
                backWorker.ReportProgress(100, "Imported:" + ++num);
            }
            // Empty when every statement succeeded.
            return sb.ToString();
        }

        private void ExecuteStatement(DatabaseProvider provider, StringBuilder sb, string tableName, string command, bool isSQL)
        {
            try
            {
                if (isSQL)
                    provider.ExecuteSQLInsert(tableName, command);
                else
                    provider.ExecuteJQLInsert(tableName, command);
                // The success and error counters total the outcomes over the whole import.
                success++;
            }
            catch (Exception ex)
            {
                sb.AppendLine("Error:" + ex.Message);
                sb.AppendLine("Command:" + command);
                error++;
            }
        }
    }
}
