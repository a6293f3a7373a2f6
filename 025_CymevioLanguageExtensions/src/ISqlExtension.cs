/*
 * Contract for extensions that report a name through FullName and can be cancelled.
 */
namespace Cymevio.Language.Extensions
{
    public interface ISqlExtension
    {
        string FullName();

        void Cancel();
    }
}
