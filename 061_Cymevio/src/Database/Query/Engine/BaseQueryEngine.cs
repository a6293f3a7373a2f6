/*
 * Lets listeners subscribe to query results; FireQueryResult forwards sender and info to every
 * subscriber and does nothing when none exist.
 */
namespace Cymevio.Database.Query.Engine
{
    using Cymevio.Database.Objects;

    public class BaseQueryEngine
    {
        public delegate void QueryResult<ResultEventArgs>(object sender, ResultEventArgs reg);

        public event QueryResult<BaseQueryInfo> OnQueryResult;

        public void FireQueryResult(object sender, BaseQueryInfo qi)
        {
            if (OnQueryResult != null) OnQueryResult(sender, qi);
        }
    }
}
