/*
 * Carries the settings for one CSV import and is passed as the worker argument to
 * CsvImportManager.ImportData. The defaults are a comma separator, a single-quote encloser, UTF-8
 * encoding, no header row and an empty TableName, which makes each file go to a table named after
 * it.
 */
using Cymevio.Database.Provider;
using System.Text;

namespace Cymevio.Database.Logic.Import
{
    public class CsvImportParameters
    {
        public bool IsCsv2 = false;
        public char comment = '#';
        public string logPath = "";
        public bool trimSpaces = true;
        public int breakAfterError = 100;
        public char fieldEncloser = '\'';
        public char fieldSeperator = ',';
        public bool hasHeaders = false;
        public string[] Files;
        public DatabaseProvider Provider;

        string _tableName = string.Empty;
        public string TableName {
            set {
                _tableName = value;
            }
            get {
                return _tableName;
            }
        }

        public Encoding encoding = Encoding.UTF8;
        public char escape = '\\';
        public CsvImportParameters()
        {
        }
    }

}
