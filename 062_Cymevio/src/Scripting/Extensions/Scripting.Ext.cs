/*
 * Describes script extensions and parses the text of calls to them. ExtensionClass and
 * ExtensionMember hold an extension type, the instance scripts call and its reflected members.
 * ExpressionData turns text such as ext.Name.Method(args) into ClassName plus one ExpressionToken
 * per member. Parse tokenises the text and keeps the first name as the class. Each later token
 * goes to ParseMethod, which cuts out the argument list and passes it to ParseArguments to fill
 * the token's ArgsVariables. The two comma splitters can also be used on their own.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;

using Cymevio.Business.Logic;
using Cymevio.Core;
using Cymevio.Base;

using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

using Cymevio.Business.Framework;
using Cymevio.Database.Base;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Util;

namespace Cymevio.Scripting.Extensions
{
    internal class ExtensionClass
    {
        private List<ExtensionMember> _methods = new List<ExtensionMember>();

        private List<Type> _types = new List<Type>();
        public BaseExtensionAttribute BaseExtension;

        public string Category = "";
        public string Description = "";
        public ExtensionInfoAttribute ExtensionInfo;
        /// <summary>
        /// Setting Instance also stores the value as IScriptInstance, so both refer to the same
        /// object; writing the public _Instance field directly skips that.
        /// </summary>
        public BaseExtension Instance
        {
            get { return _Instance; }
            set { _Instance = value; IScriptInstance = value; }
        }
        public BaseExtension _Instance;
        public IScriptExtension IScriptInstance;
        public List<ExtensionMember> Members
        {
            get { return _methods; }
            set { _methods = value; }
        }

        public string Name = String.Empty;
        public Type Type;

        public List<Type> Types
        {
            get { return _types; }
            set { _types = value; }
        }
    }

    public class ExpressionData
    {
        public string expression;
        private string extName = String.Empty;
        private string fieldList = String.Empty;

        /// <summary>
        /// Parse only appends to this list, so parsing a second expression with the same object
        /// adds to the earlier members.
        /// </summary>
        public List<ExpressionToken> Members = new List<ExpressionToken>();
        private string methodName = String.Empty;

        private readonly StringExtension strExt = new StringExtension();

        public ExpressionData()
        {
        }

        public ExpressionData(string extensionExpression) { Parse(extensionExpression); }

        public void Parse(string extensionExpression)
        {
            // Only the empty string is skipped; a null argument goes on to the Replace calls.
            if (extensionExpression != "")
            {
                expression = extensionExpression;
                // Line breaks and tabs become spaces, then spaces and semicolons are cut from both
                // ends, so "ext.Plot.Set(1);" followed by a newline becomes "ext.Plot.Set(1)".
                string exp = expression.Replace('\r', ' ').Replace('\n', ' ').Replace('\t', ' ').Trim(new[] {' ', ';'});
                var x = strExt.SplitToTokens(exp, '.', '(', ')');
                int i = 0;
                foreach (string z in x)
                {
                    // A leading ext token pulls i back so that the next token still counts as
                    // position 0; for tokens ext, Plot and Set(1), ClassName becomes Plot and
                    // Set(1) is parsed as one member. An ext token in any later position is
                    // treated as a member.
                    if (z == "ext" && i == 0)
                    {
                        i--;
                    }
                    else
                    {
                        if (i == 0)
                        {
                            extName = z;
                        }
                        else
                        {
                            var et = ParseMethod(z);
                            Members.Add(et);
                        }
                    }
                    i++;
                }
            }
        }

        public ExpressionToken ParseMethod(string methodName)
        {
            StringExtension strExt = new StringExtension();
            ExpressionToken expToken = new ExpressionToken(methodName);
            // The whole token text goes to the ExpressionToken constructor; the span between the
            // parentheses, found with '"' as the quote character, is split on commas and parsed as
            // arguments.
            string args = strExt.Substring(methodName, '(', ')', '"');
            var argsList = strExt.SplitToTokens(args, ',', '"');
            ParseArguments(expToken, argsList.ToArray());
            return expToken;
        }

        public string ClassName
        {
            get { return extName; }
        }

        /// <summary>
        /// Replaces each shortest span from begin to the next end with one space:
        /// RemoveBetween("a(b)c(d)", '(', ')') gives "a c ".
        /// </summary>
        private string RemoveBetween(string s, char begin, char end)
        {
            Regex regex = new System.Text.RegularExpressions.Regex(string.Format("\\{0}.*?\\{1}", begin, end));
            return regex.Replace(s, " ");
        }

        private ExpressionToken ParseMethod(string exp2, out int lastIndex, bool firstToken)
        {
            ExpressionToken mi = new ExpressionToken(String.Empty);
            // s is IndexOf plus one, so it is 0 rather than -1 when there is no '('; otherwise it
            // marks the first character after the parenthesis.
            int s = exp2.IndexOf('(') + 1;
            int e = exp2.IndexOf(')');

            int q1 = exp2.IndexOf('"');
            int q2 = exp2.IndexOf('"', q1 + 1);

            // If the first ')' lies before the closing quote of the first quoted string, it
            // belongs to the string, and the search moves to the first ')' from that quote on. For
            // M("a)b"), e starts at 4 and q2 is 6, so e becomes 7, the real closing parenthesis.
            while (e < q2)
            {
                e = exp2.IndexOf(')', q2);
                q2 = exp2.IndexOf('"', q2);
            }

            lastIndex = e;

            // Because s is never -1, the token becomes a property exactly when no ')' is found.
            if (s != -1 && e == -1)
            {
                mi.MemberType = MemberType.Property;
            }
            else
            {
                mi.MemberType = MemberType.Method;
            }

            if (e != -1 && e < s && s != -1)
            {
                throw new Exception("Could not find method");
            }

            string nm = String.Empty;
            if (s != -1 && e != -1)
            {
                nm = exp2.Substring(s, e - s);
            }

            // nx is the text before the '(', or the whole text when there is none; it is split
            // below into dotted names.
            string nx = exp2;
            if (s > 0)
            {
                nx = exp2.Substring(0, s - 1);
            }

            string[] methodNames = nx.Split(new[] {'.'}, StringSplitOptions.RemoveEmptyEntries);

            foreach (var m in methodNames)
            {
                // With firstToken set, each dotted name overwrites extName, so the last one
                // remains and no token is added.
                if (firstToken)
                {
                    extName = m;
                    continue;
                }

                mi = new ExpressionToken(String.Empty);
                Members.Add(mi);

                mi.MemberName = methodNames[1];
            }

            return mi;
        }

        private void ParseArguments(ExpressionToken mi, string[] argsTokens)
        {
            int i = 0;

            foreach (string z in argsTokens)
            {
                string v = z.TrimStart();
                v = v.TrimEnd();
                if (v.StartsWith("@") || v.StartsWith("_"))
                {
                    // Only a leading '@' is stripped for the value; the key keeps the raw text,
                    // and names starting with '_' are stored unchanged.
                    string varz = v.TrimStart(new[] {'@'});
                    mi.ArgsVariables.Add(v, varz);
                }
                else
                {
                    if (v.StartsWith("\"") && v.EndsWith("\""))
                    {
                        v = v.Trim(new[] {'"'});
                        mi.ArgsVariables.Add("Var" + i, v);
                    }
                    else
                    {
                        string[] namedArg = v.Split('=');
                        // Only a single '=' makes a named argument; a=b=c splits into three parts
                        // and is stored by position under the lowercase var prefix.
                        if (namedArg.Length == 2)
                        {
                            object objVal = ConverterUtil.GetNumericValue(namedArg[0], namedArg[1]);
                            mi.ArgsVariables.Add(namedArg[0], objVal);
                        }
                        else
                        {
                            mi.ArgsVariables.Add("var" + i, ConverterUtil.GetNumericValue(v));
                        }
                    }
                }
                i++;
            }
        }

        /// <summary>
        /// Commas outside double quotes become line breaks and are split on. Empty pieces are
        /// dropped and the rest trimmed, with the quotes kept, so a, "b,c" gives a and "b,c". Line
        /// breaks already in the input also split.
        /// </summary>
        private string[] ParseArguments(string commandLine)
        {
            char[] parmChars = commandLine.ToCharArray();
            bool inQuote = false;
            for (int index = 0; index < parmChars.Length; index++)
            {
                if (parmChars[index] == '"')
                    inQuote = !inQuote;
                if (!inQuote && parmChars[index] == ',')
                    parmChars[index] = '\n';
            }
            string[] z = (new string(parmChars)).Split(new[] {'\n'}, StringSplitOptions.RemoveEmptyEntries);
            for (int j = 0; j < z.Length; j++)
            {
                z[j] = z[j].TrimStart();
                z[j] = z[j].TrimEnd();
            }
            return z;
        }

        /// <summary>
        /// Handles both quote kinds: each opening or closing quote becomes the character U+0001, so
        /// a quote of the other kind inside a quoted span stays literal. Pieces that held such a
        /// marker are trimmed and stripped of markers, so "" gives an empty string. Unquoted pieces
        /// keep their spaces and are dropped only when empty. For a, 'b,c', "" the result is a, b,c
        /// and an empty string.
        /// </summary>
        public string[] SplitArguments(string commandLine)
        {
            char[] parmChars = commandLine.ToCharArray();
            bool inSingleQuote = false;
            bool inDoubleQuote = false;
            for (int index = 0; index < parmChars.Length; index++)
            {
                if (parmChars[index] == '"' && !inSingleQuote)
                {
                    inDoubleQuote = !inDoubleQuote;
                    parmChars[index] = '\u0001';
                }
                if (parmChars[index] == '\'' && !inDoubleQuote)
                {
                    inSingleQuote = !inSingleQuote;
                    parmChars[index] = '\u0001';
                }
                if (!inSingleQuote && !inDoubleQuote && parmChars[index] == ',')
                    parmChars[index] = '\n';
            }
            string[] pieces = (new string(parmChars)).Split(new[] {'\n'});
            List<string> result = new List<string>();
            foreach (string piece in pieces)
            {
                if (piece.IndexOf('\u0001') >= 0)
                    result.Add(piece.Trim().Replace("\u0001", ""));
                else if (piece.Length > 0)
                    result.Add(piece);
            }

            return result.ToArray();
        }
    }

    /// <summary>
    /// Reflected data for one member of an extension type; the constructor sets only ParentType,
    /// and the other fields start empty or null.
    /// </summary>
    internal class ExtensionMember
    {
        public string Comment = String.Empty;
        public object Instance;
        public string MemberType;
        public MethodInfo MethodInfo;
        public string Name = String.Empty;
        public ParameterInfo[] Parameters;
        public string ParamtersAsStr = String.Empty;
        public Type ParentType;
        public string ParentName = String.Empty;
        public PropertyInfo PropertyInfo;
        public Type ReturnType;

        public ExtensionMember(Type parentType)
        {
            ParentType = parentType;
        }
    }
}
