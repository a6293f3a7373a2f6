/*
 * Pair of strings for a query parameter: ParemeterName is stored in paremeterId and ParameterValue
 * in columnName.
 */
namespace Cymevio.Analytics.Dashboard.Core.Data
{
    public class NQueryParameter
    {
        string paremeterId = string.Empty;
        string columnName = string.Empty;

        public NQueryParameter()
        {
        }

        /// <summary>
        /// The arguments fill ParemeterName, then ParameterValue, in that order.
        /// </summary>
        public NQueryParameter(string id, string name)
        {
            paremeterId  = id;
            columnName = name;
        }

        public string ParemeterName
        {
            get { return paremeterId; }
            set { paremeterId = value; }
        }

        public string ParameterValue
        {
            get { return columnName; }
            set { columnName = value; }
        }
    }
}
