/*
 * Expression context that carries the data provider, the project service and the database
 * provider. The Ds and Ext functions read these from the context of the evaluator.
 */
using Cymevio.Business.Framework;
using Cymevio.Database.Provider;
using Cymevio.Dashboard.Core.Logic;
using Cymevio.Language.Expression;

namespace Cymevio.Dashboard.Core.Expression
{
    public class DashboardExpressionContext : ExpressionContext
    {
        public DataProvider idp;
        public IProjectService ips;
        public DatabaseProvider dbProvider;

        public DashboardExpressionContext(DataProvider dataProvider, IProjectService ips, DatabaseProvider dbProvider)
        {
            idp = dataProvider;
            this.dbProvider = dbProvider;
            this.ips = ips;
        }
    }
}
