/*
 * Evaluates script-style query lines that assign variables, create objects, join values into
 * strings or call extensions. Execute splits a line into tokens and either concatenates them or
 * passes a single expression to ExecuteSingleExp. ExecuteSingleExp handles the built-in forms and
 * hands anything else to the shared ExtensionManager. Variables live in the caller's queryList as
 * named entries holding values.
 */
namespace Cymevio.Database.Query.Engine
{
    using Cymevio.Common.Util;
    using Cymevio.Database.Objects;
    using Cymevio.Database.Provider;
    using Cymevio.Database.Provider.Util;
    using Cymevio.Scripting.Extensions;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Text;

    public partial class ExtensionEngine
    {
        private readonly ExtensionManager extManager = new ExtensionManager();

        /// <summary>
        /// Walks the list from the end, so the latest entry with the name wins, compared
        /// case-insensitively: with _a set to 1 and later to 2, _a yields 2. Every entry must be an
        /// ExpressionInfo for the loop's cast, and a missing name throws.
        /// </summary>
        public object GetVariableValue(string exp, List<BaseQueryInfo> queryList)
        {
            foreach (ExpressionInfo info in queryList.Reverse<BaseQueryInfo>())
            {
                if (info.VariableName.Equals(exp, StringComparison.OrdinalIgnoreCase))
                {
                    return info.Value;
                }
            }
            throw new Exception("could not find the variable:" + exp);
        }

        /// <summary>
        /// Takes the text before the first '(' as the function name, e.g. sum from sum(1,2), and
        /// scans forward. Reaching qd itself before a match throws, so a definition must come
        /// earlier in the list than its call. If qd is absent and nothing matches, the result is an
        /// empty string.
        /// </summary>
        public string GetFunctionDefition(DatabaseProvider _provider, BaseQueryInfo qd, List<BaseQueryInfo> queryList)
        {
            string str = qd.Query.Split(new char[] { '(' })[0];
            foreach (BaseQueryInfo info in queryList)
            {
                if (info.VariableName.Equals(str, StringComparison.OrdinalIgnoreCase))
                {
                    return info.Value.ToString();
                }
                if (qd == info)
                {
                    throw new Exception("Could not find the function:" + qd.Query);
                }
            }
            return "";
        }

        public object ExecuteSingleExp(DatabaseProvider provider, string exp, BaseQueryInfo qd, List<BaseQueryInfo> queryList, out bool error, out string errmsg)
        {
            error = false;
            errmsg = "";
            if ((qd != null) && qd.Query.Equals("ext", StringComparison.OrdinalIgnoreCase))
            {
                return this.extManager.GetExtensionsInfo();
            }
            if ((qd != null) && ((qd.QueryType == QueryCommandType.AssignVariableNoNewLine) || (qd.QueryType == QueryCommandType.AssignVariable)))
            {
                string str = qd.Query.Trim();
                if (qd.Query.StartsWith("_"))
                {
                    qd.Value = this.GetVariableValue(qd.Query, queryList);
                }
                else if (str.StartsWith("new"))
                {
                    // For a query such as new Ns.Type, the second space-separated word is the type
                    // name. A failure to resolve it comes back through error and errmsg with a
                    // null value.
                    string[] strArray = qd.Query.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    string typeName = strArray[1].Trim();
                    qd.Value = this.CreateInstance(typeName, out error, out errmsg);
                }
                else if (str[0] == '"')
                {
                    qd.Value = str.Trim(new char[] { '"' });
                }
                else
                {
                    qd.Value = ConverterUtil.GetNumericValue(qd.VariableName, qd.Query);
                }
                return qd.Value;
            }
            if (qd.QueryType == QueryCommandType.AssignExtensionValue)
            {
                string str = qd.Query.Trim();
                // A line like x = 5 splits into x and 5. The right side runs through this method
                // again as a plain assignment, so the same literal rules apply, and the result
                // goes to the extension manager under the left-hand name.
                string[] parts = str.Split(new char[] { '=' });
                string variableName = parts[0].Trim();
                string valueQuery = parts[1].Trim();
                BaseQueryInfo valueInfo = new BaseQueryInfo();
                valueInfo.Query = valueQuery;
                valueInfo.QueryType = QueryCommandType.AssignVariableNoNewLine;
                object value = this.ExecuteSingleExp(provider, valueQuery, valueInfo, queryList, out error, out errmsg);
                this.extManager.AssignValue(variableName, value, queryList, out error, out errmsg);
                return null;
            }
            ExpressionData ep = new ExpressionData(exp);
            return this.extManager.Run(provider, ep, queryList, out error, out errmsg);
        }

        public object Execute(DatabaseProvider provider, BaseQueryInfo qd, List<BaseQueryInfo> queryList, out bool error, out string errmsg)
        {
            error = false;
            errmsg = "";
            if (qd.Query.Equals("help"))
            {
                return this.extManager.GetExtensionsInfo();
            }
            // Splits on '+', '(' and ')', and a single token means one plain expression. Several
            // tokens form a concatenation: blank tokens become a space, _names are looked up, and
            // quoted tokens lose their quotes. Other tokens are copied as text, so tokens _a and
            // "x" with _a holding 3 give 3x.
            string[] strArray = StringUtil.SplitToTokens(qd.Query, new char[] { '+', '(', ')' });
            if (strArray.Length == 1)
            {
                return this.ExecuteSingleExp(provider, qd.Query, qd, queryList, out error, out errmsg);
            }
            StringBuilder builder = new StringBuilder();
            foreach (string str in strArray)
            {
                object obj2;
                string str2 = str.Trim();
                if (string.IsNullOrEmpty(str2))
                {
                    builder.Append(" ");
                }
                else
                {
                    obj2 = null;
                    if (str2[0] == '_')
                    {
                        obj2 = this.GetVariableValue(str2, queryList);
                    }
                    else if (str2[0] == '"')
                    {
                        str2 = str2.Trim(new char[] { '"' });
                        obj2 = str2;
                    }
                    else
                    {
                        obj2 = str2;
                    }
                    builder.Append(obj2);
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Uses DataTable.Compute with DataColumn expression syntax, so 2*3+1 gives 7.
        /// </summary>
        private static object Evaluate(string expression)
        {
            DataTable table = new DataTable();
            return table.Compute(expression, null);
        }

        private object CreateInstance(string exp, out bool error, out string errmsg)
        {
            error = false;
            errmsg = "";
            // Resolves the name through TypeExtension. An unresolved name yields null with error
            // set, while a found type is built through its parameterless constructor.
            Type type = TypeExtension.GetType(exp);
            if (type == null)
            {
                error = true;
                errmsg = "Could not find the type:" + exp + " Please use 'fully qualified name' like: namespace.classname";
                return null;
            }
            return Activator.CreateInstance(type);
        }
    }
}
