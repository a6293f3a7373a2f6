/*
 * Holds the names, file extensions and open-file filters shared by the data set, data page and
 * resource commands and modules.
 */
using Cymevio.Business.NDataSet.Properties;

namespace Cymevio.Business.NDataSet
{
    public class ModuleHelper
    {
        public const string Data_File_Extension = ".xml";
        public const string Data_File_Filter = "XML File (*.xml)|*.xml| All files (*.*)|*.*";
        public const string File_Extension = ".dset";
        public const string File_Filter = "DataSet (*.dset)|*.dset| All files (*.*)|*.*";
        public const string File_DataSets_Extension = ".dsetlist";
        public const string File_DataSets_Filter = "DataSet List (*.dsetlist)|*.dsetlist| All files (*.*)|*.*";

        /// <summary>
        /// These three are static fields rather than constants, so each consumer reads the current
        /// value when it is constructed.
        /// </summary>
        public static string Module_Name = "DataSets";
        public static string DataPage_Storage_Name = "Data";
        public static string Data_Module_Name = "Data";
    }
  
}
