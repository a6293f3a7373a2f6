/*
 * Dialog answers whose values jump from 2 to 6, leaving 3 to 5 unnamed.
 */
namespace Cymevio.Common.Framework.Data
{
    public enum NMessageBoxResult
    {
        None = 0,
        OK = 1,
        Cancel = 2,
        Yes = 6,
        No = 7
    }
}
