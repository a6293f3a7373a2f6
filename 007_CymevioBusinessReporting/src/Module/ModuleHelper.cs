/*
 * Holds the module name shared by the reporting module and its commands.
 */
namespace Cymevio.Business.Reporting.Module
{
    public class ModuleHelper
    {
        public const string ModuleName = "Reports";
    }
}
