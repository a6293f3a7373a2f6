/*
 * Builds an OLE DB connection string for a file-based data source. The Jet or ACE provider string
 * is chosen by the lower-cased extension of DatabaseFile, combined with the inherited Password and
 * the local HDR flag. FromConnectionString reads back only the Data Source entry, so the password
 * and HDR are not restored from a parsed string. ToConnectionString must run after DatabaseFile,
 * Password and HDR are set, because it reads them at call time.
 */
using System;
using System.IO; 
using Cymevio.Database.Provider.Util;

namespace Cymevio.Database.Provider.Data.Connection.Db {

    public class FileDbConnectionInfo : DbConnectionInfo {
        public enum FileType { Excel = 0, Excel2007 = 1, Pradox = 2, dBase = 3, Text = 4, CSV = 5, Lotus = 6, None = 7 }
        public FileDbConnectionInfo() { }


        public override void ToConnectionString() {
   
            // Lower-casing makes "Sales.CSV" and "sales.csv" both match ".csv".
            string extension = Path.GetExtension(DatabaseFile).ToLowerInvariant();

            // dBase, text, CSV and Paradox drivers treat a folder as the database and each file as
            // a table, so those cases pass this directory rather than the file itself.
            string directory = Path.GetDirectoryName(DatabaseFile);
            string conStr = "";
            switch (extension) {
                case ".mdb":
                case ".mde":
                    if (Password.Equals(string.Empty)) {
                        conStr = string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};User Id=admin;Password=;", DatabaseFile);
                    }else{
                        conStr = string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};User Id=Admin;Password={1};", DatabaseFile, Password);
                    }
                    break;
                case ".accde":
                case ".accdb":
                    if (Password.Equals(string.Empty)) {
                        conStr = string.Format("Provider=Microsoft.ACE.OLEDB.12.0;Data Source={0};Persist Security Info=False;", DatabaseFile);
                    }else{
                        conStr = string.Format("Provider=Microsoft.ACE.OLEDB.12.0;Data Source={0};User Id=Admin;Password={1};", DatabaseFile, Password);
                    }
                    break;
                case ".shp":
                case ".dbf":
                case ".dbase":
                    if (Password.Equals(string.Empty)) {
                        conStr = string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Extended Properties=dBASE IV;User ID=Admin;Password=;", directory);
                    }else{
                        conStr = string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Extended Properties=dBASE IV;User ID=Admin;Password={1};", directory, Password);
                    }
                    break;
                case ".xls":
                    // The .xls, .xlsx and .xlsb cases produce identical strings with "Excel 12.0".
                    // Only .xlsm differs, using "Excel 12.0 Macro". IMEX=1 has the driver read
                    // mixed-type columns as text.
                    conStr = string.Format("Provider=Microsoft.ACE.OLEDB.12.0;Data Source={0};Extended Properties=\"Excel 12.0;HDR={1};IMEX=1;\"", DatabaseFile, HDR);
                    break;
                case ".xlsx":
                    conStr = string.Format("Provider=Microsoft.ACE.OLEDB.12.0;Data Source={0};Extended Properties=\"Excel 12.0;HDR={1};IMEX=1;\"", DatabaseFile, HDR);
                    break;
                case ".xlsb":
                    conStr = string.Format("Provider=Microsoft.ACE.OLEDB.12.0;Data Source={0};Extended Properties=\"Excel 12.0;HDR={1};IMEX=1;\"", DatabaseFile, HDR);
                    break;
                case ".xlsm":
                    conStr = string.Format("Provider=Microsoft.ACE.OLEDB.12.0;Data Source={0};Extended Properties=\"Excel 12.0 Macro;HDR={1};IMEX=1;\"", DatabaseFile, HDR);
                    break;
                case ".log":
                case ".txt":
                    // A trailing backslash is appended to the folder. For example, a file at
                    // data\log.txt gives Data Source=data\ with HDR taken from the field.
                    conStr = string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0}\\;Extended Properties='text;HDR={1};FMT=Delimited'", directory, HDR);
                    break;
                case ".csv":
                    // CSV differs from .txt/.log only in FMT=Delimited(,), which names the comma
                    // as the separator explicitly.
                    conStr = string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0}\\;Extended Properties='text;HDR={1};FMT=Delimited(,)'", directory, HDR);
                    break;
                case ".wk3":
                    conStr = string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Extended Properties=Lotus WK3;", DatabaseFile);
                    break;
                case ".db":
                    conStr = string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Extended Properties=Paradox 5.x;", directory);
                    break;
                case ".htm":
                case ".htmlx":
                case ".html":
                    conStr = string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Extended Properties=\"HTML Import;HDR={1};IMEX=1\"", DatabaseFile, HDR);
                    break;
                // An unknown extension throws before the assignment below runs, so
                // ConnectionString keeps whatever value it had before the call.
                default:throw new Exception("The file format currently not supported:" + DatabaseFile);

            }
            ConnectionString = conStr;
        }

        /// <summary>
        /// Splitting on every ';' drops empty entries. Data Source appears before any quoted
        /// Extended Properties in the strings built above. For the folder-based formats, the value
        /// read back is the directory, not the original file.
        /// </summary>
        public override void FromConnectionString(string conStr)
        {
            var sqlArray = conStr.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            DatabaseFile = SqlUtil.GetValue("Data Source", sqlArray); 
        }
        /// <summary>
        /// Written verbatim into HDR= for the Excel, text, CSV and HTML strings. "NO" makes the
        /// driver treat the first row as data rather than column names.
        /// </summary>
        public string HDR = "NO";

          
    }
}
