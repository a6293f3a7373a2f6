/*
 * Declares only Cancel, the call a progress dialog is given.
 */
namespace Cymevio.Common.Framework.Services
{
    public interface IProgressService
    {
        void Cancel();
    }
}
