/*
 * Expression function Ds, which takes exactly one argument and passes its text to the DataProvider
 * in the context, along with the project service and the database provider. A context that is not
 * a DashboardExpressionContext ends in a NullReferenceException.
 */
using Cymevio.Dashboard.Core.Expression;
using Cymevio.Language.Expression;

namespace Cymevio.Dashboard.Core.Logic.Expression
{
    public class DataSourceFunction : Function
    {
        public DataSourceFunction()
        {
            base.Name = "Ds";
            base.MinParameters = 1;
            base.MaxParameters = 1;
            base.Arguments = new Variables();
        }

        public override object Eval(object[] parameters, ParseTreeEvaluator tree)
        {
            DashboardExpressionContext context = tree.Context as DashboardExpressionContext;

            string exp = parameters[0].ToString();
            return context.idp.GetData(context.ips, context.dbProvider, exp);
        }
    }
}
