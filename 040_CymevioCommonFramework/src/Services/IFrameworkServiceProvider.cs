/*
 * Resolves services and settings objects by reference type T.
 */
namespace Cymevio.Common.Framework.Services
{
    public interface IFrameworkServiceProvider
    {
        T GetService<T>() where T : class;

        T GetSettings<T>() where T : class;
    }
}
