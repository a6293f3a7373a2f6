/*
 * Expression function Ext, which accepts 1 to 100 arguments. It runs the text of its first
 * argument as a single expression through an ExtensionEngine, against the database provider in the
 * context, and returns whatever the engine returns.
 */
using Cymevio.Dashboard.Core.Expression;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Language.Expression;
using Cymevio.Scripting.Engine;
using System.Collections.Generic;

namespace Cymevio.Dashboard.Core.Logic.Expression
{
    public class ExtensionExpression: Function
    {
        /// <summary>
        /// Created on the first Eval and reused by later calls on the same instance.
        /// </summary>
        ExtensionEngine extEngine;
        public ExtensionExpression()
        {
            base.Name = "Ext";
            base.MinParameters = 1;
            base.MaxParameters = 100;
            base.Arguments = new Variables();
        }

        public override object Eval(object[] parameters, ParseTreeEvaluator tree)
        {
            if (extEngine == null)
            {
                extEngine = new ExtensionEngine(null, null);
            }

            // Needs a DashboardExpressionContext. With any other context, reading dbProvider
            // throws.
            DashboardExpressionContext dashboardExpressionContext = tree.Context as DashboardExpressionContext;
            DatabaseProvider dbp = dashboardExpressionContext.dbProvider;

            string exp = parameters[0].ToString();

            List<BaseQueryInfo> queryList = new List<BaseQueryInfo>(1);
            BaseQueryInfo bqi = new BaseQueryInfo();
            bqi.Query = exp;

            bool succeeded = false;
            string errorMsg = "";
            return extEngine.ExecuteSingleExp(dbp, exp, bqi, queryList, out succeeded, out errorMsg);
        }
    }
}
