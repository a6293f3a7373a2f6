/*
 * Declares a single Cancel call for stopping running work.
 */
namespace Cymevio.Common.Framework.Services
{
    public interface ICancelService
    {
        void Cancel();
    }
}
