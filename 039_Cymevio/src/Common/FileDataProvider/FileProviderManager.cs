/*
 * Turns a file path and its provider into a connection string chosen by extension, and opens or
 * closes .dcfx files through their provider. The provider is expected to be the one
 * FileProviderFactory.CreateProvider returned for the same path. For .dcfx that provider must be
 * an AutoCadDCFXProvider. Every other extension gets a connection-info object, which is filled in
 * with the path and asked for its string. Extensions with no case of their own fall to a generic
 * file connection instead of failing here.
 */
using System.IO;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Data.Connection;
using Cymevio.Database.Provider.Data.Connection.Db;
using Cymevio.Database.Provider.Xml;

namespace Cymevio.Common.FileDataProvider
{
    /// <summary>
    /// Provides file handler functions.
    /// </summary>
    public class FileProviderManager
    {
        /// <summary>
        ///  Gets the connection string for opening a datasource file.
        /// </summary>
        /// <param name="fileFullPath">The file full path.</param>
        /// <param name="provider">The provider.</param>
        /// <returns>The connection string to the data source.</returns>
        public static string GetConnectionString(string fileFullPath, DatabaseProvider provider)
        {
            switch (Path.GetExtension(fileFullPath).ToLowerInvariant())
            {
                case ".dcfx":
                {
                    // The as-cast yields null when the provider is not an AutoCadDCFXProvider, so
                    // reading DataFile would then throw a NullReferenceException. The provider's
                    // DataFile is returned directly instead of a built connection string.
                    var autoCad = provider as AutoCadDCFXProvider;
                    return autoCad.DataFile;
                }
                case ".csv":
                    // Each case here and below follows the same order: set DatabaseFile and any
                    // options, call ToConnectionString with its return value discarded, then read
                    // ConnectionString.
                    var csvConnectionInfo = new CSVConnectionInfo();
                    csvConnectionInfo.DatabaseFile = fileFullPath;
                    // CSV files are always opened with HasHeaders set to false.
                    csvConnectionInfo.HasHeaders = false;
                    csvConnectionInfo.ToConnectionString();
                    return csvConnectionInfo.ConnectionString;
                case ".xml":
                case ".resx":
                    var xmlConnectionInfo = new XmlDbConnectionInfo();
                    xmlConnectionInfo.DatabaseFile = fileFullPath;
                    xmlConnectionInfo.ToConnectionString();
                    return xmlConnectionInfo.ConnectionString;
                case ".sqlite":
                case ".db3":
                    var sqliteConnectionInfo = new SQLiteConnectionInfo();
                    sqliteConnectionInfo.DatabaseFile = fileFullPath;
                    sqliteConnectionInfo.ToConnectionString();
                    return sqliteConnectionInfo.ConnectionString;
                case ".properties":
                    var efzConnectionInfo = new EfzConnectionInfo();
                    efzConnectionInfo.DatabaseFile = fileFullPath;
                    // EffiProz connections always use the fixed user name "sa".
                    efzConnectionInfo.Username = "sa";
                    efzConnectionInfo.ToConnectionString();
                    return efzConnectionInfo.ConnectionString;
                case ".dbc":
                    var foxProConnectionInfo = new FoxProConnectionInfo();
                    foxProConnectionInfo.DatabaseFile = fileFullPath;
                    foxProConnectionInfo.ToConnectionString();
                    return foxProConnectionInfo.ConnectionString;
                case ".dbf":
                case ".dbase":
                    var dBaseConnectionInfo = new dBaseConnectionInfo();
                    dBaseConnectionInfo.DatabaseFile = fileFullPath;
                    dBaseConnectionInfo.ToConnectionString();
                    return dBaseConnectionInfo.ConnectionString;
                // Any extension not listed above lands here and gets a FileDbConnectionInfo. For
                // example, ".xlsx" (a FileProvider in the factory) and ".mdb" (MSAccessProvider)
                // both do. So does an extension the factory rejects, which returns a string
                // instead of throwing.
                default:
                    var connectionInfo = new FileDbConnectionInfo();
                    connectionInfo.DatabaseFile = fileFullPath;
                    connectionInfo.ToConnectionString();
                    return connectionInfo.ConnectionString;
            }
        }

        /// <summary>
        /// Opens the specified data source file.
        /// </summary>
        /// <param name="fileFullPath">The file full path.</param>
        /// <param name="provider">The selected file provider.</param>
        public static void OpenFile(string fileFullPath, DatabaseProvider provider)
        {
            // Only .dcfx needs an explicit open; every other extension passes through with no
            // action.
            switch (Path.GetExtension(fileFullPath).ToLowerInvariant())
            {
                case ".dcfx":
                    // A provider of any other type makes the as-cast null, and the OpenFile call
                    // then throws a NullReferenceException.
                    var dcfxProvider = provider as AutoCadDCFXProvider;
                    dcfxProvider.OpenFile(fileFullPath);
                    break;
            }
        }

        /// <summary>
        /// Closes the specified data source file.
        /// </summary>
        /// <param name="fileFullPath">The file full path.</param>
        /// <param name="provider">The selected file provider.</param>
        public static void CloseFile(string fileFullPath, DatabaseProvider provider)
        {
            // Mirrors OpenFile: only .dcfx files are closed through their provider, and other
            // extensions do nothing.
            switch (Path.GetExtension(fileFullPath).ToLowerInvariant())
            {
                case ".dcfx":
                    var dcfxProvider = provider as AutoCadDCFXProvider;
                    dcfxProvider.CloseFile(fileFullPath);
                    break;
            }
        }
    }
}
