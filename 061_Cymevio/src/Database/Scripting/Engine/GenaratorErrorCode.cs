/*
 * Gives each generator error a fixed numeric code in the 7000 range, with members listed
 * alphabetically rather than by value.
 */
namespace Cymevio.Database.Scripting.Engine
{
    /// <summary>
    /// Values are explicit, so reordering members changes no code; every number from 7000 through
    /// 7025 is used exactly once, with no gaps or duplicates.
    /// </summary>
    public enum GenaratorErrorCode
    {
        BadlyFormedParameter = 7005,
        /// <summary>
        /// BaseValue holds the lowest value, 7000, and every other member lies above it.
        /// </summary>
        BaseValue = 7000,
        ExceptionCaught = 7001,
        FileExtensionMissing = 7016,
        FileExtensionNotValid = 7017,
        InvalidEntityContainerName = 7019,
        InvalidEntityContainerNameFromProject = 7014,
        InvalidEnumParamValue = 7003,
        InvalidFileType = 7006,
        InvalidNamespaceName = 7018,
        InvalidNamespaceNameFromProject = 7013,
        InvalidParamSwitch = 7015,
        InvalidVersionParamValue = 7025,
        MissingFileName = 7021,
        MissingRequiredParam = 7004,
        MslWithoutCsdlOrSsdl = 7009,
        NoArguments = 7008,
        NoSchemaFilesProvided = 7010,
        OneStoreEntityContainerExpected = 7002,
        PathArgumentIsNotValid = 7007,
        PluralizeOnlyFullGenerationOrSSDLGeneration = 7023,
        ProviderManifestTokenMissing = 7022,
        SuppressForeignKeyPropertiesOnlyFullGenerationOrSSDLGeneration = 7024,
        TooManyFilesForParameter = 7012,
        UnableToFindSpecifiedDirPath = 7020,
        ZeroFilesForParameter = 7011
    }
}
