/*
 * Picks a file data provider from the file's extension, ignoring case. Each known extension family
 * gets a new DatabaseProvider instance of one type. Unknown extensions throw. FileProviderManager
 * switches on the same extensions to build the matching connection string and to open or close
 * .dcfx files.
 */
using System;
using System.IO;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Access;
using Cymevio.Database.Provider.Csv;
using Cymevio.Database.Provider.EffiProz;
using Cymevio.Database.Provider.ISAM;
using Cymevio.Database.Provider.OleDb;
using Cymevio.Database.Provider.SQLite;
using Cymevio.Database.Provider.Xml;

namespace Cymevio.Common.FileDataProvider
{
    /// <summary>
    /// Provides a central access for file handling.
    /// </summary>
    public class FileProviderFactory
    {
        #region Static methods

        /// <summary>
        /// Creates a provider based on the extension of the file.
        /// </summary>
        /// <param name="fileFullPath">The file full path.</param>
        /// <returns>The appropriate file provider.</returns>
        public static DatabaseProvider CreateProvider(string fileFullPath)
        {
            // Path.GetExtension keeps the leading dot, and lower-casing lets ".XLSX" match
            // ".xlsx". A path with no extension matches no case and ends in the default throw.
            switch (Path.GetExtension(fileFullPath).ToLowerInvariant())
            {
                case ".dcfx":
                    return new AutoCadDCFXProvider();
                case ".sqlite":
                case ".db3":
                    return new SQLiteProvider();
                // All these formats share the generic FileProvider. This includes ".db", which is
                // kept apart from the SQLite extensions ".sqlite" and ".db3".
                case ".html":
                case ".htm":
                case ".htmlx":
                case ".xlsx":
                case ".xlsb":
                case ".xlsm":
                case ".xls":
                case ".txt":
                case ".db":
                case ".log":
                case ".wk3":
                    return new FileProvider();
                case ".dbf":
                case ".dbase":
                    return new dBaseProvider();
                case ".dbc":
                    return new FoxProDriver();
                case ".csv":
                    return new CsvProvider();
                case ".xml":
                case ".resx":
                    return new XmlProvider();
                case ".properties":
                    return new EffiProzProvider();
                case ".mde":
                case ".mdb":
                case ".accde":
                case ".accdb":
                    return new MSAccessProvider();
                // The plain Exception type means callers can only catch this as Exception. The
                // message includes the full path.
                default:
                    throw new Exception(
                        "Could not open the file:" + fileFullPath + ". The file format is not supported.");
            }
        }

        #endregion
    }
}
