/*
 * Evaluates dashboard text as an expression within a DashboardExpressionContext built on a fresh
 * DataProvider and returns the result as text. When the result is null, the original text comes
 * back unchanged.
 */
using Cymevio.Business.Framework;
using Cymevio.Database.Provider;
using Cymevio.Dashboard.Core.Expression;
using Cymevio.Language.Expression;

namespace Cymevio.Dashboard.Core.Logic
{
    public class ExpressionManager
    {
        public static string RunExpression(IDashboardService ids, IProjectService ips, DatabaseProvider provider, string text)
        {
            DataProvider dp = new DataProvider();

            Cymevio.Language.Expression.Expression exp
                = new Cymevio.Language.Expression.Expression(text, new DashboardExpressionContext(dp, ips, provider));

            object expValue = exp.Eval();

            if (expValue == null)
            {
                return text;
            }

            return expValue.ToString();
        }
    }
}
