/*
 * Turns one filter clause into C# source text that tests a data row. A condition holds a field
 * name, its type, an operator, grouping flags and a search value kept in several typed slots.
 * GetExpression picks CompareStringValues, CompareNumericValues or CompareDateTimeValues by
 * FieldType; the chosen method writes the clause into ConditionAsText, and GetExpression then adds
 * the And/Or joiner and brackets. The generated text reads the row through row["Field"] and the
 * search value through svalues["Field_Id"], so the dictionary fed by GetSearchValue must be keyed
 * by the same FieldName and Id.
 */
#region

using System;
using System.Text;
using System.Xml.Serialization;
using Cymevio.Common.SystemX;

#endregion

namespace Cymevio.Database.Search {
    [Serializable]
    public class SearchCondition : BaseSearchCondition {
        /// <summary>
        /// Output slot of the Compare methods: each one overwrites it, and GetExpression reads it
        /// right after. It is not serialized, so it is rebuilt on every GetExpression call.
        /// </summary>
        [XmlIgnore] public string ConditionAsText = string.Empty;

        string field = string.Empty;

        AndOrOperator groupOperator = AndOrOperator.None;
        /// <summary>
        /// Forms part of the svalues key "FieldName_Id", so two conditions on one field need
        /// distinct Ids to get distinct keys; the default is -1.
        /// </summary>
        int id = -1;
        bool beginGroup;
        bool endGroup;

        /// <summary>
        /// Both type setters keep this field and fieldTypeAsString in step; only the string form is
        /// serialized, because FieldType is XmlIgnore.
        /// </summary>
        Type fieldType;
        string fieldTypeAsString;

        SearchOperator searchOperator = SearchOperator.Equals;
        decimal searchValueAsD;
        double searchValueAsDouble;
        float searchValueAsFloat;
        TimeSpan searchValueAsTSpan;
        DateTime searchValueDate;
        long searchValueL;
        string value = string.Empty;

        public int Id {
            get => id;
            set => id = value;
        }

        public bool BeginGroup {
            get => beginGroup;
            set => beginGroup = value;
        }

        public bool EndGroup {
            get => endGroup;
            set => endGroup = value;
        }

        //Field name
        public string FieldName {
            get => field;
            set => field = value;
        }

        [XmlIgnore]
        public Type FieldType {
            get => fieldType;
            set {
                // Setting null throws, because FullName is read from the new value.
                fieldType = value;
                fieldTypeAsString = fieldType.FullName;
            }
        }

        public string FieldTypeAsString {
            get => fieldTypeAsString;
            set {
                fieldTypeAsString = value;
                // Type.GetType resolves the saved name after XML loading and returns null for a
                // name it cannot resolve, which leaves FieldType null.
                fieldType = Type.GetType(fieldTypeAsString);
            }
        }

        // eq. Gt, lt...
        public SearchOperator Operator {
            get => searchOperator;
            set => searchOperator = value;
        }

        // value to find in db stored as: string, long, double,...
        public string SearchValueAsText {
            get => value;
            // Stored trimmed; assigning null throws.
            set => this.value = value.Trim();
        }

        public long SearchValueAsLong {
            get => searchValueL;
            set => searchValueL = value;
        }

        public decimal SearchValueAsDecimal {
            get => searchValueAsD;
            set => searchValueAsD = value;
        }

        public double SearchValueAsDouble {
            get => searchValueAsDouble;
            set => searchValueAsDouble = value;
        }

        public float SearchValueAsFloat {
            get => searchValueAsFloat;
            set => searchValueAsFloat = value;
        }

        public DateTime SearchValueDate {
            get => searchValueDate;
            set => searchValueDate = value;
        }

        public TimeSpan SearchValueAsTimeSpan {
            get => searchValueAsTSpan;
            set => searchValueAsTSpan = value;
        }

        public AndOrOperator GroupOperator {
            get => groupOperator;
            set => groupOperator = value;
        }

        // Gets the value to find in db
        public object GetSearchValue() {
            // Returns the slot that matches FieldType, checked in order against the SystemTypeUtil
            // types. All the integer types share the long slot, which fits the long casts that
            // CompareNumericValues writes.
            if (FieldType == typeof(string)) return SearchValueAsText;
            if (FieldType == SystemTypeUtil.int16Type)
                return SearchValueAsLong;
            if (FieldType == SystemTypeUtil.int32Type)
                return SearchValueAsLong;
            if (FieldType == SystemTypeUtil.longType)
                return SearchValueAsLong;
            if (FieldType == SystemTypeUtil.int64Type)
                return SearchValueAsLong;
            if (FieldType == SystemTypeUtil.doubleType)
                return SearchValueAsDouble;
            if (FieldType == SystemTypeUtil.decimalType)
                return SearchValueAsDecimal;
            if (FieldType == SystemTypeUtil.floatType)
                return SearchValueAsFloat;
            if (FieldType == SystemTypeUtil.dateTime)
                return SearchValueDate;
            if (FieldType == SystemTypeUtil.timeSpan)
                return SearchValueAsTimeSpan;

            // Any type not listed falls back to the trimmed text.
            return SearchValueAsText;
        }

        // gets the conditon expression for each type of condition
        public string GetExpression() {
            // The placeholders are, in order: And/Or joiner, opening bracket, condition text, op,
            // closing bracket.
            var cond = "{0}{1}{2}{3}{4}";
            // the brackets
            var startCond = BeginGroup ? "(" : "";
            var endCond = EndGroup ? ")" : "";

            var op = "";
            // Picks the generator by field type, and that generator writes ConditionAsText. For
            // any other type none runs, and the text from an earlier call, or the initial empty
            // string, is kept.
            if (FieldType == typeof(string))
                CompareStringValues();
            else if (SystemTypeUtil.IsNumericType(FieldType))
                CompareNumericValues(SearchValueAsText);
            else if (FieldType == typeof(DateTime))
                CompareDateTimeValues(SearchValueAsText);

            // The joiner goes before the clause, so it links this condition to the one before it;
            // None adds nothing.
            var groupOp = "";
            if (GroupOperator == AndOrOperator.And)
                groupOp = " && ";
            else if (GroupOperator == AndOrOperator.Or)
                groupOp = " || ";
            // Example: GroupOperator And, BeginGroup true and EndGroup false give " && (" followed
            // by the clause; a later condition with EndGroup set closes the bracket.
            var c = string.Format(cond, groupOp, startCond, ConditionAsText, op, endCond);

            return c;
        }

        public bool CompareStringValues() {
            var ret = false;
            // Escaped so a quote or backslash in the field name cannot end the generated string
            // literal.
            var name = EscapeLiteral(FieldName);

            // {0} takes an optional "!" for negation, {1} the string method and {2} an extra
            // argument such as a StringComparison. Example for Equals on field Name with Id 3:
            // row["Name"].ToString().Equals((string)svalues["Name_3"]).
            var rettext =
                "{0}row[\"" + name + "\"].ToString().{1}((string)svalues[\"" + name + "_" + Id + "\"]{2})";

            switch (Operator) {
                case SearchOperator.Equals:
                    // string.Equals with no comparison argument is ordinal and case-sensitive,
                    // which is the same test that EqualsMatchCase writes out explicitly.
                    rettext = string.Format(rettext, string.Empty, "Equals", string.Empty);
                    break;
                case SearchOperator.NotEquals:
                    rettext = string.Format(rettext, "!", "Equals", string.Empty);
                    break;
                case SearchOperator.EqualsIgnoreCase:
                    rettext = string.Format(rettext, "", "Equals", ",StringComparison.OrdinalIgnoreCase");
                    break;
                case SearchOperator.EqualsMatchCase:
                    rettext = string.Format(rettext, "", "Equals", ",StringComparison.Ordinal");
                    break;
                case SearchOperator.Contains:
                    rettext = string.Format(rettext, "", "Contains", "");
                    break;
                case SearchOperator.ContainsIgnoreCase:
                    rettext = string.Format(rettext, "", "ContainsIgnoreCase", "");
                    break;
                case SearchOperator.EndsWith:
                    // EndsWith and StartsWith ignore case here; neither has a case-sensitive
                    // variant.
                    rettext = string.Format(rettext, "", "EndsWith", ",StringComparison.OrdinalIgnoreCase");
                    break;
                case SearchOperator.StartsWith:
                    rettext = string.Format(rettext, "", "StartsWith", ",StringComparison.OrdinalIgnoreCase");
                    break;
                case SearchOperator.FuzzySearch:
                    // Splits the row text on spaces and is true when any word passes fuzzy.Search
                    // against the search value at fuzziness 0.50, the same call shape as
                    // FuzzySearch.Search. There a word matches when 1 - distance / longer length
                    // >= 0.5; for "test" against "tset" the transposition costs 1, so 1 - 1/4 =
                    // 0.75 matches.
                    rettext = "(fuzzy.Search((string)svalues[\"" + name + "_" + Id + "\"]," + "row[\"" + name +
                              "\"].ToString().Split(' ')" + ",0.50).Count > 0 ? true : false)";
                    break;
                case SearchOperator.Wildcard:
                    rettext = "(new Wildcard((string)svalues[\"" + name + "_" + Id +
                              "\"], RegexOptions.IgnoreCase).IsMatch(row[\"" + name + "\"].ToString()))";
                    break;
                case SearchOperator.IndexOfAny:
                    // True when the row text contains any single character of the search value,
                    // not the value as a whole.
                    rettext = "(row[\"" + name + "\"].ToString().IndexOfAny(" + "svalues[\"" + name + "_" + Id +
                              "\"].ToString().ToCharArray()) != -1 ? true: false)";
                    break;
                case SearchOperator.Empty:
                    // Empty and DBNULL ignore the search value.
                    rettext = "row[\"" + name + "\"].ToString() == string.Empty";
                    break;
                case SearchOperator.DBNULL:
                    rettext = "row[\"" + name + "\"] is DBNull";
                    break;
                case SearchOperator.RegExpression:
                    // The search value is used as the regex pattern and is matched
                    // case-insensitively against the row text.
                    rettext = "System.Text.RegularExpressions.Regex.IsMatch(" + "row[\"" + name +
                              "\"].ToString(), (string)svalues[\"" + name + "_" + Id +
                              "\"], RegexOptions.IgnoreCase " + ")";
                    break;
            }

            ConditionAsText = rettext;

            return ret;
        }

        public bool CompareNumericValues(object valobj) {
            var val = valobj.ToString();
            var ret = false;
            var op = "";
            var name = EscapeLiteral(FieldName);
            // {0} becomes the parse type, and the row value is parsed from its text. The DBNull
            // check short-circuits before Parse runs, and the bracket opened here is closed by the
            // one at the end of rval.
            var numeric =
                "row[\"" + name + "\"] != DBNull.Value && ({0}.Parse(row[\"" + name + "\"].ToString())";
            var rval = "({0})svalues[\"" + name + "_" + Id + "\"])";
            // Int16, Int32 and Int64 fields all compare as long, matching the long that
            // GetSearchValue boxes for them, so the unboxing cast in the generated text succeeds.
            if (FieldType == SystemTypeUtil.int16Type) {
                rval = string.Format(rval, "long");
                numeric = string.Format(numeric, "long");
            } else if (FieldType == SystemTypeUtil.int32Type) {
                rval = string.Format(rval, "long");
                numeric = string.Format(numeric, "long");
            } else if (FieldType == SystemTypeUtil.int64Type) {
                rval = string.Format(rval, "long");
                numeric = string.Format(numeric, "long");
            } else if (FieldType == SystemTypeUtil.doubleType) {
                rval = string.Format(rval, "double");
                numeric = string.Format(numeric, "double");
            } else if (FieldType == SystemTypeUtil.decimalType) {
                rval = string.Format(rval, "decimal");
                numeric = string.Format(numeric, "decimal");
            } else if (FieldType == SystemTypeUtil.floatType) {
                rval = string.Format(rval, "float");
                numeric = string.Format(numeric, "float");
            }

            // Example: NumericEqualsOrBigger on an Int32 field Age with Id 2 gives row["Age"] !=
            // DBNull.Value && (long.Parse(row["Age"].ToString()) >= (long)svalues["Age_2"]).
            // Equals and NotEquals reuse the numeric forms.
            switch (Operator) {
                case SearchOperator.Equals:
                case SearchOperator.NumericEquals:
                    op = numeric + " == " + rval;
                    break;
                case SearchOperator.NumericEqualsOrBigger:
                    op = numeric + " >= " + rval;
                    break;
                case SearchOperator.NumericEqualsOrSmaller:
                    op = numeric + "<= " + rval;
                    break;
                case SearchOperator.NumericSmaller:
                    op = numeric + "< " + rval;
                    break;
                case SearchOperator.NumericBigger:
                    op = numeric + "> " + rval;
                    break;
                case SearchOperator.NotEquals:
                case SearchOperator.NumericNotEquals:
                    op = numeric + "!= " + rval;
                    break;
                case SearchOperator.DBNULL:
                    // DBNULL drops the parse and the search value entirely.
                    op = "row[\"" + name + "\"] is DBNull";
                    break;
            }

            ConditionAsText = op;
            return ret;
        }

        public bool CompareDateTimeValues(
            object value) //DateTime.Compare(t1,t2) Value less than zero if t1 is earlier than t2. 
        {
            var val = value.ToString();
            var ret = false;
            var name = EscapeLiteral(FieldName);
            // The is-DateTime test short-circuits before the casts, so a non-date value such as
            // DBNull makes the clause false instead of throwing.
            var op = "row[\"" + name + "\"] is DateTime && DateTime.Compare((DateTime)row[\"" + name +
                     "\"],(DateTime)svalues[\"" + name + "_" + Id + "\"])";
            var res = string.Empty;
            switch (Operator) {
                case SearchOperator.Equals:
                case SearchOperator.DateTimeEquals:
                    // Because == binds tighter than && and ?: binds loosest, this reads as (is
                    // DateTime && Compare == 0) ? true : false. DateTimeEarlier is true when the
                    // row date comes before the search date.
                    res = "(" + op + "== 0 ? true : false)";
                    break;
                case SearchOperator.NotEquals:
                case SearchOperator.DateTimeNotEquals:
                    res = "(" + op + "!= 0 ? true : false)";
                    break;
                case SearchOperator.DateTimeEarlier:
                    res = "(" + op + "< 0 ? true : false)";
                    break;
                case SearchOperator.DateTimeLater:
                    res = "(" + op + "> 0 ? true : false)";
                    break;
            }

            ConditionAsText = res;
            return ret;
        }

        // Writes text as the content of a C# string literal
        private static string EscapeLiteral(string text) {
            // A null name becomes empty.
            if (text == null) return string.Empty;
            var sb = new StringBuilder(text.Length);
            foreach (var ch in text) {
                if (ch == '\\')
                    sb.Append("\\\\");
                else if (ch == '"')
                    sb.Append("\\\"");
                else if (char.IsControl(ch) || ch == '\u2028' || ch == '\u2029')
                    sb.Append("\\u").Append(((int)ch).ToString("x4"));
                else
                    sb.Append(ch);
            }

            return sb.ToString();
        }
    }
}
