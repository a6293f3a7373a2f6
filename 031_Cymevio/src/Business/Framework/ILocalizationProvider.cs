/*
 * Declares a single lookup contract that takes cat, name and a default value and returns a string.
 */
namespace Cymevio.Business.Framework
{
    public interface ILocalizationProvider
    {
        string Localize(string cat, string name, string defaultValue);
    }
}
