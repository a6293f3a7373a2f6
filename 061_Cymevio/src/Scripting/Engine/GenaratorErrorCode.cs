/*
 * Numeric codes for generator errors, each a distinct value from 7000 to 7025, with BaseValue at
 * 7000 as the lowest.
 */
namespace Cymevio.Scripting.Engine
{
    public enum GenaratorErrorCode
    {
        /// <summary>
        /// Members are ordered by name, not by value, so pick a new code by checking the numbers;
        /// 7025 is the highest used here.
        /// </summary>
        BadlyFormedParameter = 7005,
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
        ZeroFilesForParameter = 7011,
    }
}
