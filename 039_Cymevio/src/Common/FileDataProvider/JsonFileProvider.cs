/*
 * Declares JsonFileProvider, a public class with no members.
 */
namespace Cymevio.Common.FileDataProvider
{
    public class JsonFileProvider
    {
    }
}
