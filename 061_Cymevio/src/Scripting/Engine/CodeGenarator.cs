/*
 * Builds Entity Framework metadata and code from a database in a fixed pipeline. It reads the
 * store schema through the configured provider and connection string and writes the SSDL, then
 * derives the conceptual model and mapping from it and writes the CSDL and MSL. Next it generates
 * object-layer code from the written CSDL, and finally reloads all three files to generate mapping
 * views. Every stage hands its EdmSchemaError list to one handler, which reports the entries and
 * throws when the provider manifest token error appears or any entry has Error severity, so the
 * first failing stage stops the run. Arguments must be filled in before DoFullGeneration is
 * called, since each stage reads its paths, namespaces and options from it.
 */
using Cymevio.Common.Framework.Services;
using Cymevio.Common.Utility;
using Cymevio.Database.Provider;
using Cymevio.Database.Scripting.Engine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Data.Metadata.Edm;
using System.Data.Mapping;
using System.Globalization;
using System.Data.Entity.Design;
using System.Data.Entity.Design.PluralizationServices;
using Cymevio.Common.Framework.Data;

namespace Cymevio.Scripting.Engine
{
    public class CodeGenarator
    {
        #region Constants

        // Written to Console.ForegroundColor when errors are written out
        private const ConsoleColor ERROR_COLOR = ConsoleColor.Red;

        // Error code indicating that the provider manifest token is missing
        private const int MISSING_PROVIDER_MANIFEST_TOKEN_ERROR_CODE = 170;

        #endregion

        #region Members

        /// <summary>
        /// Used when Arguments.TargetVersion is null, so DoFullGeneration always hands a non-null
        /// version to the stages.
        /// </summary>
        private readonly Version DEFAULT_TARGET_VERSION = EntityFrameworkVersions.Version2;
        /// <summary>
        /// Public and mutable, and read again by each stage rather than copied once, so it must be
        /// complete before DoFullGeneration starts.
        /// </summary>
        public GeneratorArguments Arguments = new GeneratorArguments();
        /// <summary>
        /// Running totals across all stages: DisplayAndCountErrors adds each batch, and
        /// DisplayEdmSchemaErrorMessage increments them directly. Nothing in this class resets
        /// them, so a second run on the same instance reports the sum of both runs.
        /// </summary>
        private int _totalErrorCount;
        private int _totalWarningCount;

        private readonly ILogService logService;

        #endregion Members


        /// <summary>
        ///     Initializes a new instance of the CodeGenarator class with the log service used to report progress.
        /// </summary>
        /// <param name="log"> The log service that receives progress and error messages. </param>
        public CodeGenarator(ILogService log)
        {
            this.logService = log;
        }

        //--------------------------
        public void DoFullGeneration()       
        {
            // With TargetVersion unset this is Version2; with TargetVersion set to Version1, every
            // stage targets Version1.
            var targetVersion = (Arguments.TargetVersion ?? DEFAULT_TARGET_VERSION);
            logService.LogMessage(LogType.Information, 15, " Entity Framework");

            // The order is required because the model generator is built from this generator's
            // EntityContainer, and the later stages read the SSDL, MSL and CSDL files written here
            // back from disk.
            var generator = this.GenerateSsdl(targetVersion);            
            this.GenerateMslAndCsdl(generator, targetVersion);

            logService.LogMessage(LogType.Information, 60, "Generating object layer...");
            this.GenerateObjectLayerCode(Arguments.OutCsdl, targetVersion);

            // Takes the single-path overload, which wraps each file in a one-element list before
            // loading.
            this.GenerateViewCode(Arguments.OutSsdl, Arguments.OutMsl, Arguments.OutCsdl, targetVersion);

            // Reached only when no stage threw; the warning total covers every stage.
            logService.LogMessage(LogType.Success, 100, "Generating is finished. Error:" + _totalErrorCount + " Warning:" + _totalWarningCount);
        }

        //--------------------------
        /// <summary>
        ///     Generates metadata and writes them to files determined by the CodeGeneratorArguments.
        /// </summary>
        /// <param name="generator">
        ///     The <see cref="EntityStoreSchemaGenerator" /> to use in the process, previously initialized.
        /// </param>
        private void GenerateMslAndCsdl(EntityStoreSchemaGenerator generator, Version version)
        {
            var modelGenerator =
                new EntityModelSchemaGenerator(generator.EntityContainer, Arguments.CsdlNamespace, Arguments.EntityContainer);
            // Pluralization, when enabled, always uses the English culture whatever the current
            // culture is.
            if (Arguments.Pluralize)
                modelGenerator.PluralizationService = PluralizationService.CreateService(new CultureInfo("en"));

            logService.LogMessage(LogType.Information, "Creating Conceptual Metadata...");
            IList<EdmSchemaError> errors;
            // A null version selects the generator overloads without a version argument, leaving
            // the target to their defaults.
            if (version == null)
            {
                modelGenerator.GenerateForeignKeyProperties = !Arguments.SuppressForeignKeyProperties;
                errors = modelGenerator.GenerateMetadata();
            }
            else
            {
                // Ensure that the foreign key properties are allowed.
                if (version.CompareTo(EntityFrameworkVersions.Version2) < 0)
                    modelGenerator.GenerateForeignKeyProperties = false;
                else
                    modelGenerator.GenerateForeignKeyProperties = !Arguments.SuppressForeignKeyProperties;

                // With version Version1, CompareTo above returns a negative value, so foreign-key
                // properties stay off even when SuppressForeignKeyProperties is false. With
                // Version2 or later, the argument decides.
                errors = modelGenerator.GenerateMetadata(version);
            }

            // Runs before anything is written, so a model with errors produces no MSL or CSDL file
            // from this call.
            HandleErrors(errors);

            logService.LogMessage(LogType.Information, "Writing Msl File...");
            // Both files must be on disk before GenerateObjectLayerCode and GenerateViewCode run,
            // because those stages read these paths.
            modelGenerator.WriteStorageMapping(Arguments.OutMsl);

            logService.LogMessage(LogType.Information, "Writing Csdl File...");
            modelGenerator.WriteModelSchema(Arguments.OutCsdl);
        }

        //--------------------------
        private void GenerateObjectLayerCode(string csdlFile, Version targetEntityFrameworkVersion)
        {
            // Delegates with an empty list, so the CSDL is processed without additional schemas.
            GenerateObjectLayerCode(csdlFile, new string[0], targetEntityFrameworkVersion);
        }

        //--------------------------
        private void GenerateObjectLayerCode(string csdlFile, IEnumerable<string> additionalSchemas, Version targetEntityFrameworkVersion)
        {
            // The language option from Arguments decides whether C# or Visual Basic source is
            // generated. The same option is used for the views.
            EntityCodeGenerator cgen = new EntityCodeGenerator(GetLanguageOption());
            IList<EdmSchemaError> errors;

            logService.LogMessage(LogType.Information, "WritingObjectLayerFile...");
            // Only the call without a version takes additionalSchemas; the versioned call receives
            // just the CSDL path and the output path.
            if (targetEntityFrameworkVersion == null)
                errors = cgen.GenerateCode(csdlFile, Arguments.OutObjectLayerGeneration, additionalSchemas);
            else
                errors = cgen.GenerateCode(csdlFile, Arguments.OutObjectLayerGeneration, targetEntityFrameworkVersion);

            HandleErrors(errors);
        }

        //--------------------------
        /// <summary>
        ///     Loads the store metadata from the database and writes the SSDL file.
        /// </summary>
        /// <param name="version"> The targeted Entity Framework version. </param>
        /// <returns> The <see cref="EntityStoreSchemaGenerator" /> used to generate the store metadata. </returns>
        private EntityStoreSchemaGenerator GenerateSsdl(Version version)
        {
            // Foreign-key generation here follows only SuppressForeignKeyProperties, without the
            // version check applied later to the conceptual model.
            var generator = new EntityStoreSchemaGenerator(Arguments.Provider, Arguments.ConnectionString, Arguments.SsdlNamespace)
            {
                GenerateForeignKeyProperties = !Arguments.SuppressForeignKeyProperties
            };


            logService.LogMessage(LogType.Information, 20, "Loading database information...");            
            
            // No filter entries are passed, so no filter restricts what is loaded. Errors throw
            // before the SSDL file is written.
            HandleErrors(generator.GenerateStoreMetadata(new List<EntityStoreSchemaFilterEntry>(), version));

            logService.LogMessage(LogType.Information, 50, "Generating Ssdl...");
            generator.WriteStoreSchema(Arguments.OutSsdl);

            // Returned so GenerateMslAndCsdl can build the conceptual model from its
            // EntityContainer.
            return generator;
        }

        //--------------------------
        private void GenerateViewCode(IEnumerable<string> ssdlPaths, IEnumerable<string> mslPaths, IEnumerable<string> csdlPaths, Version targetEntityFrameworkVersion)
        {
            // Store items load first because the storage mapping built later needs both them and
            // the EDM items from the CSDL.
            StoreItemCollection storeCollection = this.CreateStoreItemCollection(ssdlPaths);

            EdmItemCollection items;
            IList<EdmSchemaError> errors;
            using (var readers = new XmlReaderCollection(csdlPaths))
            {
                items = MetadataItemCollectionFactory.CreateEdmItemCollection(readers, out errors);
            }

            HandleErrors(errors);

            GenerateViewCode(items, storeCollection, mslPaths, targetEntityFrameworkVersion);
        }

        //--------------------------
        private void GenerateViewCode(string ssdlFile, string mslFile, string csdlFile, Version targetEntityFrameworkVersion)
        {
            // Wraps each single path in a one-element list so the list-based overload can load it
            // through XmlReaderCollection.
            List<string> csdlFiles = new List<string>() { csdlFile };
            List<string> ssdlFiles = new List<string>() { ssdlFile };
            List<string> mslFiles = new List<string>() { mslFile };
            GenerateViewCode(ssdlFiles, mslFiles, csdlFiles, targetEntityFrameworkVersion);
        }

        //--------------------------
        private void GenerateViewCode(EdmItemCollection items, StoreItemCollection storeCollection, IEnumerable<string> mslPaths, Version targetEntityFrameworkVersion)
        {
            StorageMappingItemCollection mapping;
            IList<EdmSchemaError> errors;
            using (var readers = new XmlReaderCollection(mslPaths))
            {
                // Errors are captured here and checked only after the readers are disposed.
                mapping = MetadataItemCollectionFactory.CreateStorageMappingItemCollection(items, storeCollection, readers, out errors);
            }

            HandleErrors(errors);

            EntityViewGenerator viewgen = new EntityViewGenerator(GetLanguageOption());

            IList<EdmSchemaError> errorsfromgeneration;
            // StreamWriter creates or overwrites Arguments.OutViews. The writer is closed before
            // HandleErrors runs, so the view file is flushed to disk even when generation errors
            // then throw.
            using (StreamWriter writer = new StreamWriter(Arguments.OutViews))
            {
                if (targetEntityFrameworkVersion == null)
                    errorsfromgeneration = viewgen.GenerateViews(mapping, writer);
                else
                    errorsfromgeneration = viewgen.GenerateViews(mapping, writer, targetEntityFrameworkVersion);
            }
            HandleErrors(errorsfromgeneration);
        }

        //--------------------------
        private LanguageOption GetLanguageOption()
        {
            return Arguments.Language;
        }

        //------------------------------
        private StoreItemCollection CreateStoreItemCollection(IEnumerable<string> ssdlFilePaths)
        {
            // HandleErrors runs inside the using block, so the readers are disposed even when it
            // throws.
            using (var readers = new XmlReaderCollection(ssdlFilePaths))
            {
                IList<EdmSchemaError> errors;
                var storeCollection = MetadataItemCollectionFactory.CreateStoreItemCollection(readers, out errors);

                HandleErrors(errors);

                return storeCollection;
            }
        }

        /// <summary>
        ///     Throws an exception if the provider manifest token is missing or if any errors are
        ///     counted in the input EDM schema error collection.  All errors are reported.
        /// </summary>
        /// <param name="errors">
        ///     <see cref="IList{T}" /> of <see cref="EdmSchemaError" /> that will be checked for
        ///     errors and all the errors will be displayed.
        /// </param>
        private void HandleErrors(IList<EdmSchemaError> errors)
        {
            EdmSchemaError providerManifestTokenError;
            // This check runs before the general pass. When it matches, only this one message is
            // shown, and the other entries in the list are neither reported nor counted by
            // DisplayAndCountErrors.
            if (this.HasProviderManifestMissingErrors(errors, out providerManifestTokenError))
            {
                // Line and column of -1 select the short message form when SchemaLocation is null.
                // For example, a null location gives "EdmSchemaErrorSeverityError" followed by the
                // four-digit code and "ProviderManifestTokenMissing".
                DisplayEdmSchemaErrorMessage(providerManifestTokenError.SchemaLocation, -1, -1, "ProviderManifestTokenMissing", GenaratorErrorCode.ProviderManifestTokenMissing, EdmSchemaErrorSeverity.Error);
                throw new Exception();
            }

            // Warnings alone pass. A single Error entry throws, but only after every entry in the
            // list has been logged.
            if (!DisplayAndCountErrors(errors))
            {
                throw new Exception();
            }
        }

        //---------------------------
        private void DisplayEdmSchemaErrorMessage(string filePath, int line, int column, string message, GenaratorErrorCode errorCode, EdmSchemaErrorSeverity severity)
        {
            try
            {
                // The totals are passed by ref, so this message counts straight into the run
                // totals rather than into a batch count.
                Console.ForegroundColor = this.GetConsoleColorAndIncrementCount(severity, ref _totalWarningCount,
                    ref _totalErrorCount);

                Console.WriteLine(this.CreateEdmSchemaErrorMessage(filePath, line, column, message, (int)errorCode, severity));
            }
            finally
            {
                // The reset sits in finally so that a failing WriteLine does not leave the console
                // in the error color.
                Console.ResetColor();
            }
        }

        //---------------------------
        private bool HasProviderManifestMissingErrors(IList<EdmSchemaError> errors, out EdmSchemaError error)
        {
            // Returns the first entry whose code is 170. An empty list returns false with a null
            // out value.
            foreach (var currentError in errors)
            {
                if (currentError.ErrorCode == MISSING_PROVIDER_MANIFEST_TOKEN_ERROR_CODE)
                {
                    error = currentError;
                    return true;
                }
            }

            error = null;
            return false;
        }

        //---------------------------
        private bool DisplayAndCountErrors(IEnumerable<EdmSchemaError> errors)
        {
            // Local counts keep this batch separate, so the return value depends only on its own
            // errors, not on earlier stages.
            int warningCount = 0, errorCount = 0;
            try
            {
                foreach (EdmSchemaError error in errors)
                {
                     Console.ForegroundColor = this.GetConsoleColorAndIncrementCount(error.Severity, ref warningCount,
                         ref errorCount);
                     var message = CreateEdmSchemaErrorMessage(error);

                     this.logService.LogMessage(LogType.Error, message);
                }

                // Added only after the whole batch is logged; if logging throws midway, this
                // batch's counts do not reach the totals.
                _totalWarningCount += warningCount;
                _totalErrorCount += errorCount;
            }
            finally
            {
                Console.ResetColor();
            }

            // For example, a batch of two warnings and no errors adds 2 to _totalWarningCount and
            // returns true.
            return ((errorCount == 0));
        }

        //---------------------------
        private ConsoleColor GetConsoleColorAndIncrementCount(EdmSchemaErrorSeverity severity, ref int warningCount,
            ref int errorCount)
        {
            // Severities other than Warning and Error count nothing and keep the current console
            // color.
            if ((severity == EdmSchemaErrorSeverity.Warning))
            {
                warningCount++;
                return ConsoleColor.Yellow;
            }
            else if ((severity == EdmSchemaErrorSeverity.Error))
            {
                errorCount++;
                return ERROR_COLOR;
            }
            return Console.ForegroundColor;
        }

        //---------------------------
        private string CreateEdmSchemaErrorMessage(EdmSchemaError error)
        {
            string filePath = null;
            // A null location passes through as null, so the formatter can choose the short form
            // or substitute "File Unknown".
            if ((error.SchemaLocation != null))
            {
                filePath = error.SchemaLocation;
            }

            return CreateEdmSchemaErrorMessage(filePath, error.Line, error.Column, error.Message, error.ErrorCode,
                error.Severity);
        }

        //---------------------------
        private string CreateEdmSchemaErrorMessage(string filePath, int line, int column, string message, int errorCode,
            EdmSchemaErrorSeverity severity)
        {
            string severityText;
            switch (severity)
            {
                case EdmSchemaErrorSeverity.Warning:
                    severityText = "EdmSchemaErrorSeverityWarning";
                    break;
                case EdmSchemaErrorSeverity.Error:
                    severityText = "EdmSchemaErrorSeverityError";
                    break;
                default:
                    severityText = "EdmSchemaErrorSeverityUnknown";
                    break;
            }

            // The short form is used only when path, line and column are all missing. For example,
            // a null path with line -1, column -1, code 42 and message "x" gives
            // "EdmSchemaErrorSeverityError 0042: x".
            if (filePath == null && line < 0 && column < 0)
            {
                return string.Format(CultureInfo.CurrentCulture, "{0} {1:0000}: {2}", severityText, errorCode, message);
            }
            else
            {
                return string.Format(CultureInfo.CurrentCulture, "{0}({1},{2}) : {3} {4:0000}: {5}",
                    (null == filePath) ? "File Unknown" : filePath, line, column, severityText, errorCode, message);
            }
        }
    }
}
