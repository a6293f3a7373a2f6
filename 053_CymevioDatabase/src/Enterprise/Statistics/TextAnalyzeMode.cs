/*
 * Character filters for text analysis, valued 0 to 5; AllCharacters is 0, the default.
 */
namespace Cymevio.Database.Enterprise.Statistics
{
    public enum TextAnalyzeMode
    {
        AllCharacters,
        NoNumerals,
        NoSpecialCharacters,
        LettersOnly,
        NumeralsOnly,
        SpecialCharactersOnly
    }
}
