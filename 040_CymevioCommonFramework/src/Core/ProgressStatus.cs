/*
 * Lists progress stages; None takes the implicit value 3 after Finished.
 */
namespace Cymevio.Common.Framework.Core
{
    public enum ProgressStatus
    {
        Started = 0,
        Continue = 1,
        Finished = 2,
        None
    }
}
