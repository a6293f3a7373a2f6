/*
 * Dashboard item storing a single query text, empty by default, beside the query list inherited
 * from the base.
 */
using Cymevio.Common.Collection;

namespace Cymevio.Analytics.Dashboard.Core.Data
{
    public class QueryDComponent : BaseDComponent
    {
        string queryText = string.Empty;

        public QueryDComponent()
        {
        }

        public string QueryText
        {
            get { return queryText; }
            set { queryText = value; }
        }

    }

}
