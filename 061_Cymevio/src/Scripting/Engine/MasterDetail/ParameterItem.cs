/*
 * One @parameter of a detail query: its text after @, its table part and its column name.
 */
namespace Cymevio.Scripting.Engine.MasterDetail
{
    public class ParameterItem
    {
        public string ParameterDef = "";
        public string VariableName = "";
        public string ParentTableName = "";
        public string ColumnName = "";
    }

}
