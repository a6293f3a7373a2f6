/*
 * Declares an empty internal class with no members.
 */
namespace Cymevio.App.Shell.Logic
{
    class BrightDataHelper
    {
    }
}
