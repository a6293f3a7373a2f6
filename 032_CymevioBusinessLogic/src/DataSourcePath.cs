/*
 * Mutable value type grouping three token strings, a token array and module, item and connection
 * names; it has no behavior.
 */
namespace Cymevio.Business.Logic
{
    public struct DataSourcePath
    {
        public string FirstToken;
        public string SecondToken;
        public string ThirdToken;
        public string[] Tokens;
        public string moduleName;
        public string itemName;
        public string connectionName; 
    }
}
