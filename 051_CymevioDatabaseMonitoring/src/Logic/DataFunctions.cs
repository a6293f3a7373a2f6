/*
 * Lists five data functions, each pinned to an explicit integer value from 0 to 4.
 */
namespace Cymevio.Database.Monitoring.Logic
{
    public enum DataFunctions
    {
        Count = 0,
        Sum = 1,
        RotateRowToColumn = 2,
        RemoveParentheses = 3,
        RemoveColumnHeader = 4,
    }
}
