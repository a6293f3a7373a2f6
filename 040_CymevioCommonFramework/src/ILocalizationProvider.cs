/*
 * Looks up text by category and name, with a default value supplied by the caller.
 */
namespace Cymevio.Common.Framework
{
    public interface ILocalizationProvider
    {
        string Localize(string category, string name, string defaultValue);
    }
}
