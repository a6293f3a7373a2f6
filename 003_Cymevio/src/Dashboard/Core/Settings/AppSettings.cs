/*
 * Declares an empty settings class with no members.
 */
namespace Cymevio.Dashboard.Core.Settings
{
    public class AppSettings
    {
    }
}
