 /*
  * Parses JSON-style values with Irony, where an object may hold plain string-keyed properties and
  * also query clauses: an identifier followed by a braced "operator : value" pair, or a bare
  * "operator : value" pair. The terminals and nonterminals live in fields, and the constructor
  * wires them into rules, sets a value as the root, gives the logical and comparison operators
  * precedence, and trims punctuation and pass-through nodes from the parse tree.
  */
 using System;
using Irony.Parsing;
using Cymevio.Scripting.Framework;

namespace Irony.Samples.Json
{
	[Language("Bson", "1.0", "BSON data format")]
	public class BsonGrammar : Grammar
	{
        internal StringLiteral jstring = TerminalFactory2.CreateJsonStringLiteral("string");
        IdentifierTerminal identifier = TerminalFactory.CreateCSharpIdentifier("Identifier");
        internal NumberLiteral number = new NumberLiteral("number");
        internal NonTerminal field_stmt = new NonTerminal("field");
        internal NonTerminal jvalue_stmt = new NonTerminal("jvalue_stmt");
        internal NonTerminal jobject = new NonTerminal("Object");
        internal NonTerminal jobjectBr = new NonTerminal("ObjectBr");
        internal NonTerminal jarray = new NonTerminal("Array");
        internal NonTerminal jarrayBr = new NonTerminal("ArrayBr");
        internal NonTerminal jvalue = new NonTerminal("Value");
        internal NonTerminal jprop = new NonTerminal("Property");

        internal NonTerminal Expression = new NonTerminal("Expression");
        internal NonTerminal comparisonOpe = new NonTerminal("comparisonOpe");
        internal NonTerminal logicOpe = new NonTerminal("logicOpe");
        internal NonTerminal queryExpr = new NonTerminal("queryExpr");
        internal NonTerminal queryOperator = new NonTerminal("queryOperator");

        public BsonGrammar(bool caseSen)
            : base(caseSen)
        {
            // One comma term separates both object properties and array items.
            KeyTerm c0 = ToTerm(",");

            jvalue_stmt.Rule = Empty | jvalue;
            jvalue.Rule = jstring |
                          number |
                          jobjectBr |
                          jarrayBr |
                          "true" |
                          "false" |
                          "null";
            jobjectBr.Rule = "{" + jobject + "}";
            // A star rule accepts zero or more comma-separated properties, so "{}" parses as an
            // empty object.
            jobject.Rule = MakeStarRule(jobject, c0, jprop);
            jprop.Rule = Expression | queryExpr | jstring + ":" + jvalue;
            jarrayBr.Rule = "[" + jarray + "]";
            jarray.Rule = MakeStarRule(jarray, c0, jvalue);

            logicOpe.Rule = Empty | "$or" | "$and" | "$not" | "$nor";
            comparisonOpe.Rule = Empty | "$gt" | "$gte" | "$in" | "$lt" | "$lte" | "$ne" | "$nin";
            queryOperator.Rule = logicOpe | comparisonOpe;

            Expression.Rule = identifier + ":" + "{" + queryExpr + "}";
            // Both operator lists include Empty, so a lone ": value" also matches this rule.
            queryExpr.Rule = queryOperator + ":" + jvalue;

            Root = jvalue;

            // In Irony a higher number binds tighter, so logical operators (5) outrank comparisons
            // (4). "$in", "$ne" and "$nin" get no precedence.
            base.RegisterOperators(5, new[] { "$and", "$or", "$not", "$nor" });
            base.RegisterOperators(4, new[] { "$gt", "$gte", "$lt", "$lte" });
            MarkPunctuation(new[] { "{", "}", "[", "]", ":", "," });
            // A transient node is replaced by its single child, so the tree holds the string,
            // number, object or array directly.
            MarkTransient(new NonTerminal[] { jvalue, jarrayBr, jobjectBr });
        }
    }
}
