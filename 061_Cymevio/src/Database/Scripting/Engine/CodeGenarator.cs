/*
 * Builds Entity Framework artifacts from a live database in a fixed order. The order is storage
 * schema (SSDL), then mapping (MSL) and conceptual schema (CSDL), then object-layer code, then
 * view code. Each step writes files at the paths in Arguments, and later steps read those files
 * back, so the steps cannot be reordered. After every generator call its error list goes through
 * HandleErrors. HandleErrors logs each entry, adds to running warning and error totals, and throws
 * to stop the run once any entry has Error severity. The final log line reports the accumulated
 * totals.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Design;
using System.Data.Metadata.Edm;
using System.Data.Mapping;
using System.Globalization;
using System.IO;
using Cymevio.Common.Framework.Data;

namespace Cymevio.Database.Scripting.Engine
{
    using System;
    using System.Collections.Generic;
    using System.Data.Entity.Design;
    using System.Data.Entity.Design.PluralizationServices;
    using System.Data.Metadata.Edm;
    using System.Data.Mapping;
    using System.Globalization;
    using System.IO;
    using Cymevio.Common.Framework.Data;
    using Cymevio.Common.Framework.Services;

    public class CodeGenarator
    {
        private const ConsoleColor ERROR_COLOR = ConsoleColor.Red;
        /// <summary>
        /// HasProviderManifestMissingErrors compares each entry's ErrorCode with this value, so
        /// that this case is reported with its own message before the run stops.
        /// </summary>
        private const int MISSING_PROVIDER_MANIFEST_TOKEN_ERROR_CODE = 170;

        private readonly ILogService logService;
        /// <summary>
        /// Running totals across all generation steps. They grow only in DisplayAndCountErrors and
        /// DisplayEdmSchemaErrorMessage and are reported by DoFullGeneration's last log line.
        /// </summary>
        private int _totalErrorCount;
        private int _totalWarningCount;

        /// <summary>
        /// Must be filled in before DoFullGeneration runs: provider, connection string, namespaces,
        /// language, flags and every output path come from here.
        /// </summary>
        public GeneratorArguments Arguments = new GeneratorArguments();

        public CodeGenarator(ILogService log)
        {
            this.logService = log;
        }

        /// <summary>
        /// Falls back to DEFAULT_TARGET_VERSION, so the steps below always receive a non-null
        /// version from this method. GenerateSsdl returns the store generator, whose
        /// EntityContainer feeds the conceptual step. The object layer then reads OutCsdl from
        /// disk, and the views read OutSsdl, OutMsl and OutCsdl.
        /// </summary>
        public void DoFullGeneration()
        {
            var targetVersion = Arguments.TargetVersion ?? DEFAULT_TARGET_VERSION;
            logService.LogMessage(LogType.Information, 15, " Entity Framework");

            EntityStoreSchemaGenerator generator = GenerateSsdl(targetVersion);

            GenerateMslAndCsdl(generator, targetVersion);

            logService.LogMessage(LogType.Information, 60, "Generating object layer...");
            GenerateObjectLayerCode(Arguments.OutCsdl, targetVersion);

            GenerateViewCode(Arguments.OutSsdl, Arguments.OutMsl, Arguments.OutCsdl, targetVersion);

            logService.LogMessage(LogType.Success, 100,
                                  "Generating is finished. Error:" + _totalErrorCount + " Warning:" +
                                  _totalWarningCount);
        }

        /// <summary>
        /// Derives the conceptual model and mapping from the store container built by GenerateSsdl.
        /// Pluralization uses an English culture when enabled. The result is written to OutMsl and
        /// OutCsdl only after HandleErrors has passed.
        /// </summary>
        private void GenerateMslAndCsdl(EntityStoreSchemaGenerator genarator, Version version)
        {
            IList<EdmSchemaError> errors;
            EntityModelSchemaGenerator schemaGenerator = new EntityModelSchemaGenerator(genarator.EntityContainer,
                                                                                        Arguments.CsdlNamespace,
                                                                                        Arguments.EntityContainer);
            if (Arguments.Pluralize)
                schemaGenerator.PluralizationService = PluralizationService.CreateService(new CultureInfo("en"));

            logService.LogMessage(LogType.Information, "Creating Conceptual Metadata...");
            // Without a version the generator's default overload is used, and foreign key
            // properties follow the suppress flag alone.
            if (version == null)
            {
                schemaGenerator.GenerateForeignKeyProperties = !Arguments.SuppressForeignKeyProperties;
                errors = schemaGenerator.GenerateMetadata();
            }
            else
            {
                // Versions before V2 don't support foreign key properties
                if (version.CompareTo(EntityFrameworkVersions.Version2) < 0)
                    schemaGenerator.GenerateForeignKeyProperties = false;
                else
                    schemaGenerator.GenerateForeignKeyProperties = !Arguments.SuppressForeignKeyProperties;

                errors = schemaGenerator.GenerateMetadata(version);
            }

            // Runs before either file is written, so a model with errors throws here and leaves
            // OutMsl and OutCsdl unwritten.
            HandleErrors(errors);

            logService.LogMessage(LogType.Information, "Writing Msl File...");
            schemaGenerator.WriteStorageMapping(Arguments.OutMsl);

            logService.LogMessage(LogType.Information, "Writing Csdl File...");
            schemaGenerator.WriteModelSchema(Arguments.OutCsdl);
        }

        /// <summary>
        /// Convenience overload with no additional schemas to resolve against.
        /// </summary>
        private void GenerateObjectLayerCode(string csdlFile, Version targetEntityFrameworkVersion)
        {
            GenerateObjectLayerCode(csdlFile, new string[] {}, targetEntityFrameworkVersion);
        }

        /// <summary>
        /// Generates entity classes from the CSDL file into OutObjectLayerGeneration in the
        /// language from Arguments. additionalSchemas are passed through so that types referenced
        /// from other schemas can be resolved.
        /// </summary>
        private void GenerateObjectLayerCode(string csdlFile, IEnumerable<string> additionalSchemas, Version targetEntityFrameworkVersion)
        {
            EntityCodeGenerator generateObjectLayer = new EntityCodeGenerator(GetLanguageOption());
            IList<EdmSchemaError> errors;

            logService.LogMessage(LogType.Information, "WritingObjectLayerFile...");
            if (targetEntityFrameworkVersion == null)
                errors = generateObjectLayer.GenerateCode(csdlFile, Arguments.OutObjectLayerGeneration, additionalSchemas);
            else
                errors = generateObjectLayer.GenerateCode(csdlFile, Arguments.OutObjectLayerGeneration, additionalSchemas, targetEntityFrameworkVersion);

            HandleErrors(errors);
        }

        /// <summary>
        /// Reads the database schema through the provider and connection string. An empty filter
        /// list is passed, so no filter entries restrict which store objects are loaded. Foreign
        /// key properties follow the suppress flag.
        /// </summary>
        private EntityStoreSchemaGenerator GenerateSsdl(Version version)
        {
            var generator = new EntityStoreSchemaGenerator(Arguments.Provider, Arguments.ConnectionString, Arguments.SsdlNamespace)
                                {
                                    GenerateForeignKeyProperties = !Arguments.SuppressForeignKeyProperties
                                };
            logService.LogMessage(LogType.Information, 20, "Loading database information...");

            HandleErrors(generator.GenerateStoreMetadata(new List<EntityStoreSchemaFilterEntry>(), version));

            logService.LogMessage(LogType.Information, 50, "Generating Ssdl...");

            // Written to disk because GenerateViewCode later reads the storage schema back from
            // OutSsdl rather than reusing this generator.
            generator.WriteStoreSchema(Arguments.OutSsdl);

            return generator;
        }

        /// <summary>
        /// Loads store and conceptual metadata from the given files, then hands both to the
        /// mapping-based overload that writes the views.
        /// </summary>
        private void GenerateViewCode(IEnumerable<string> ssdlPaths, IEnumerable<string> mslPaths, IEnumerable<string> csdlPaths, Version targetEntityFrameworkVersion)
        {
            var storeCollection = CreateStoreItemCollection(ssdlPaths);

            EdmItemCollection items;
            IList<EdmSchemaError> errors;
            // The readers are disposed as soon as the item collection is built; the collection
            // object itself is what is used afterwards.
            using(var readers = new XmlReaderCollection(csdlPaths)) {
                items = MetadataItemCollectionFactory.CreateEdmItemCollection(readers, out errors);
            }
            HandleErrors(errors);

            GenerateViewCode(items, storeCollection, mslPaths, targetEntityFrameworkVersion);
        }

        /// <summary>
        /// Wraps single file paths into one-element arrays for the collection-based overload.
        /// </summary>
        private void GenerateViewCode(string ssdlFile, string mslFile, string csdlFile, Version targetEntityFrameworkVersion)
        {
            GenerateViewCode(new[] {ssdlFile}, new[] {mslFile}, new[] {csdlFile}, targetEntityFrameworkVersion);
        }

        /// <summary>
        /// Builds the mapping collection by binding the MSL files to the already loaded conceptual
        /// and store items. It then writes the generated views to OutViews.
        /// </summary>
        private void GenerateViewCode(EdmItemCollection items,
                                      StoreItemCollection storeCollection,
                                      IEnumerable<string> mslPaths,
                                      Version targetEntityFrameworkVersion)
        {
            IList<EdmSchemaError> errors;

            StorageMappingItemCollection mappingCollection;
            using(XmlReaderCollection readers = new XmlReaderCollection(mslPaths)) {
                mappingCollection = MetadataItemCollectionFactory.CreateStorageMappingItemCollection(items, storeCollection, readers, out errors);
            }

            HandleErrors(errors);

            var gen = new EntityViewGenerator(GetLanguageOption());
            // StreamWriter with a path creates or overwrites the file at OutViews, and the using
            // block flushes and closes it even if generation throws.
            using (StreamWriter sw = new StreamWriter(Arguments.OutViews))
            {
                if (targetEntityFrameworkVersion == null)
                    errors = gen.GenerateViews(mappingCollection, sw);
                else
                    errors = gen.GenerateViews(mappingCollection, sw, targetEntityFrameworkVersion);
            }

            HandleErrors(errors);
        }

        private LanguageOption GetLanguageOption()
        {
            return Arguments.Language;
        }

        private StoreItemCollection CreateStoreItemCollection(IEnumerable<string> ssdlFilePaths)
        {
            using (XmlReaderCollection readers = new XmlReaderCollection(ssdlFilePaths)) 
            {
                IList<EdmSchemaError> errors;
                var collection = MetadataItemCollectionFactory.CreateStoreItemCollection(readers, out errors);

                HandleErrors(errors);

                return collection;
            }
        }

        /// <summary>
        /// Version2 is the default, which is also the threshold at which GenerateMslAndCsdl starts
        /// allowing foreign key properties.
        /// </summary>
        private readonly Version DEFAULT_TARGET_VERSION = EntityFrameworkVersions.Version2;

        #region Helpers

        /// <summary>
        /// The provider-manifest case takes priority: its first occurrence is printed on its own
        /// and the method throws without logging the other entries. Otherwise every entry is logged
        /// and counted, and the method throws only when at least one has Error severity. An empty
        /// list or a warnings-only list returns normally.
        /// </summary>
        private void HandleErrors(IList<EdmSchemaError> errors)
        {
            EdmSchemaError error;
            if (HasProviderManifestMissingErrors(errors, out error))
            {
                DisplayEdmSchemaErrorMessage(error.SchemaLocation, -1, -1, "ProviderManifestTokenMissing", GenaratorErrorCode.ProviderManifestTokenMissing, EdmSchemaErrorSeverity.Error);
                throw new Exception();
            }

            var succesEvent = DisplayAndCountErrors(errors);
            if (!succesEvent)
                throw new Exception();
        }

        /// <summary>
        /// Writes to the console rather than the log service. It still increments the class-wide
        /// totals directly through the ref arguments, and the colour is reset in finally even if
        /// formatting throws.
        /// </summary>
        private void DisplayEdmSchemaErrorMessage(string filePath, int line, int column, string message, GenaratorErrorCode errorCode, EdmSchemaErrorSeverity severity)
        {
            try
            {
                Console.ForegroundColor = GetConsoleColorAndIncrementCount(severity, ref _totalWarningCount, ref _totalErrorCount);
                Console.WriteLine(
                    CreateEdmSchemaErrorMessage(filePath, line, column, message, (int)errorCode, severity));
            }
            finally
            {
                Console.ResetColor();
            }
        }

        /// <summary>
        /// Returns only the first matching entry; error is null when nothing matches.
        /// </summary>
        private bool HasProviderManifestMissingErrors(IList<EdmSchemaError> errors, out EdmSchemaError error)
        {
            foreach (EdmSchemaError ese in errors)
            {
                if (ese.ErrorCode == MISSING_PROVIDER_MANIFEST_TOKEN_ERROR_CODE)
                {
                    error = ese;
                    return true;
                }
            }

            error = null;
            return false;
        }

        /// <summary>
        /// Counts into locals and adds them to the totals after the loop. Example: one warning and
        /// two errors add 1 and 2 to the totals and return false, which makes HandleErrors throw.
        /// </summary>
        private bool DisplayAndCountErrors(IEnumerable<EdmSchemaError> errors)
        {
            int warningCount = 0;
            int errorCount = 0;

            try
            {
                foreach (EdmSchemaError ese in errors)
                {
                    Console.ForegroundColor = GetConsoleColorAndIncrementCount(ese.Severity, ref warningCount, ref errorCount);
                    var info = CreateEdmSchemaErrorMessage(ese);
                    logService.LogMessage(LogType.Error, info);
                }

                _totalWarningCount += warningCount;
                _totalErrorCount += errorCount;                
            }
            finally
            {
                Console.ResetColor();
            }
            return errorCount == 0;
        }

        /// <summary>
        /// Warnings count toward warningCount and errors toward errorCount. Any other severity
        /// increments neither and keeps the current console colour.
        /// </summary>
        private static ConsoleColor GetConsoleColorAndIncrementCount(EdmSchemaErrorSeverity severity, ref int warningCount, ref int errorCount)
        {
            if (severity == EdmSchemaErrorSeverity.Warning)
            {
                warningCount++;
                return ConsoleColor.Yellow;
            }

            if (severity == EdmSchemaErrorSeverity.Error)
            {
                errorCount++;
                return ERROR_COLOR;
            }

            return Console.ForegroundColor;
        }

        private string CreateEdmSchemaErrorMessage(EdmSchemaError error)
        {
            string filePath = null;
            if (error.SchemaLocation != null)
                filePath = error.SchemaLocation;

            return CreateEdmSchemaErrorMessage(filePath, error.Line, error.Column, error.Message, error.ErrorCode, error.Severity);
        }

        /// <summary>
        /// The short form is used only when the file, line and column are all unknown. For example,
        /// null, -1, -1, message "m", code 5 and Error severity give "EdmSchemaErrorSeverityError
        /// 0005: m". If any position is known, a null path prints as "File Unknown", e.g. "File
        /// Unknown(3,-1) : EdmSchemaErrorSeverityError 0005: m".
        /// </summary>
        private string CreateEdmSchemaErrorMessage(string filePath, int line, int column, string message, int errorCode, EdmSchemaErrorSeverity severity)
        {
            string errorType;
            switch (severity)
            {
                case (EdmSchemaErrorSeverity.Warning):
                    errorType = "EdmSchemaErrorSeverityWarning";
                    break;
                case (EdmSchemaErrorSeverity.Error):
                    errorType = "EdmSchemaErrorSeverityError";
                    break;
                default:
                    errorType = "EdmSchemaErrorSeverityUnknown";
                    break;
            }

            if (filePath == null && line < 0 && column < 0)
            {
                return string.Format(CultureInfo.CurrentCulture,
                     "{0} {1:0000}: {2}",
                     errorType, errorCode, message);
            }
            else
            {
                return string.Format(CultureInfo.CurrentCulture,
                    "{0}({1},{2}) : {3} {4:0000}: {5}",
                    filePath == null ? "File Unknown" : filePath, line, column, errorType, errorCode, message);
            }
        }

        #endregion
    }
}
