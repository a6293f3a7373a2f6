/*
 * Holds the module name, file extension and open/save filter shared by the dataset module and its
 * commands.
 */
namespace Cymevio.Business.Query
{
    public class ModuleHelper
    {
        public static string Module_Name = "DataSets";
        public const string File_Extension = ".dset";
        public const string File_Filter = "DataSet File (*.dset)|*.dset| All files (*.*)|*.*";

        public ModuleHelper()
        { }
    }
}
