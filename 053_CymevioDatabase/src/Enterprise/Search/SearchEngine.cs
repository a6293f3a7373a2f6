/*
 * Filters the rows of a DataTable in memory and returns a copy of the table's schema holding the
 * matching rows. SearchEngine has two paths: FullSearch matches free text against every column of
 * a row, and Search evaluates a SingleCondition or a binary tree of ConditionGroup nodes joined by
 * And or Or. Each condition is dispatched on its FieldType to a string, DateTime or numeric
 * comparison, where the cell text and the search text are compared with the ClauseOperator.
 * OperatorHelper maps the operator enums to and from text, and QuickSearch splits free text into
 * space-separated terms.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using System.Collections.Generic;

using Cymevio.Common.SystemX;

namespace Cymevio.Database.Enterprise.Search
{
    #region OperatorHelper

    /// <summary>
    /// Two-way text mapping for GroupOperator and ClauseOperator; every name a ConvertTo method
    /// produces is accepted by the matching ConvertFrom method, so each enum value round-trips
    /// through its text form.
    /// </summary>
    public class OperatorHelper
    {
        #region Operators
        /// <summary>
        /// An enum value outside And and Or, such as a cast integer, throws rather than falling
        /// back to a default.
        /// </summary>
        public static String ConvertGruppeToString(GroupOperator co)
        {
            switch (co)
            {
                case GroupOperator.And:
                    return "AND";

                case GroupOperator.Or:
                    return "OR";

                default:
                    throw new Exception("Gruppe operator not found:" + co.ToString());
            }
        }

        /// <summary>
        /// Matching is exact and case-sensitive, so "and" or " AND" throws.
        /// </summary>
        public static GroupOperator ConvertGruppeFromString(String co)
        {
            switch (co)
            {
                case "AND":
                    return GroupOperator.And;

                case "OR":
                    return GroupOperator.Or;

                default:
                    throw new Exception("Gruppe operator not found:" + co);
            }
        }

        /// <summary>
        /// Math operators map to comparison symbols and all others to their names; an enum value
        /// outside the list throws.
        /// </summary>
        public static String ConvertToString(ClauseOperator co)
        {
            switch (co)
            {
                case ClauseOperator.Equal:
                    return "Equals";

                case ClauseOperator.NotEqual:
                    return "NotEquals";

                case ClauseOperator.EqualMatchCase:
                    return "EqualsMatchCase";

                case ClauseOperator.EqualsIgnoreCase:
                    return "EqualsIgnoreCase";

                case ClauseOperator.Contains:
                    return "Contains";

                case ClauseOperator.StartsWith:
                    return "StartsWith";

                case ClauseOperator.EndsWith:
                    return "EndsWith";

                case ClauseOperator.RegExpression:
                    return "RegExpression";

                case ClauseOperator.FuzzySearch:
                    return "FuzzySearch";

                case ClauseOperator.IndexOfAny:
                    return "IndexOfAny";

                // MathClauseOperators
                case ClauseOperator.MathEqual:
                    return "=";

                case ClauseOperator.MathSmaller:
                    return "<";

                case ClauseOperator.MathBigger:
                    return ">";

                case ClauseOperator.MathEqualOrBigger:
                    return ">=";

                case ClauseOperator.MathEqualOrSmaller:
                    return "<=";

                case ClauseOperator.MathNotEqual:
                    return "<>";

                // DateTimeClauseOperators
                case ClauseOperator.DateTimeEqual:
                    return "DateTimeEquals";

                case ClauseOperator.DateTimeEarlier:
                    return "DateTimeEarlier";

                case ClauseOperator.DateTimeLater:
                    return "DateTimeLater";

                case ClauseOperator.DateTimeNotEqual:
                    return "DateTimeNotEquals";

                default:
                    throw new Exception("Operator not found:" + co.ToString());
            }
        }

        /// <summary>
        /// Inverse of ConvertToString. The switch is case-sensitive, so "equals" throws, and a null
        /// string also reaches the default branch and throws.
        /// </summary>
        public static ClauseOperator ConvertFromString(string ope)
        {
            switch (ope)
            {
                case "Equals":
                    return ClauseOperator.Equal;

                case "NotEquals":
                    return ClauseOperator.NotEqual;

                case "EqualsIgnoreCase":
                    return ClauseOperator.EqualsIgnoreCase;

                case "EqualsMatchCase":
                    return ClauseOperator.EqualMatchCase;

                case "StartsWith":
                    return ClauseOperator.StartsWith;

                case "EndsWith":
                    return ClauseOperator.EndsWith;

                case "Contains":
                    return ClauseOperator.Contains;

                case "IndexOfAny":
                    return ClauseOperator.IndexOfAny;

                case "RegExpression":
                    return ClauseOperator.RegExpression;

                case "FuzzySearch":
                    return ClauseOperator.FuzzySearch;

                // MathClauseOperators

                case "=":
                    return ClauseOperator.MathEqual;

                case "<":
                    return ClauseOperator.MathSmaller;

                case ">":
                    return ClauseOperator.MathBigger;

                case ">=":
                    return ClauseOperator.MathEqualOrBigger;

                case "<=":
                    return ClauseOperator.MathEqualOrSmaller;

                case "<>":
                    return ClauseOperator.MathNotEqual;

                // DateTimeClauseOperators

                case "DateTimeEquals":
                    return ClauseOperator.DateTimeEqual;

                case "DateTimeEarlier":
                    return ClauseOperator.DateTimeEarlier;

                case "DateTimeLater":
                    return ClauseOperator.DateTimeLater;

                case "DateTimeNotEquals":
                    return ClauseOperator.DateTimeNotEqual;

                default:
                    throw new Exception("Operator not found:" + ope);
            }
        }
        #endregion Operators
    }

    /// <summary>
    /// This class represents the type of global operators that can be used to join some clauses. The global operator can be used between
    /// groups or just to simple clause.
    /// </summary>
    public enum GroupOperator
    {
        And,
        Or
    }
    #endregion OperatorHelper

    #region SingleCondition
    /// <summary>
    /// This is the basic building block for a query. Many of these objects are chained together to form a whole query.
    /// </summary>
    [Serializable]
    public class SingleCondition : BaseSearchClause
    {
        #region Private Class Data

        private string field = String.Empty;
        /// <summary>
        /// Kept in step with fieldTypeAsString by both property setters; the engine dispatches on
        /// this Type.
        /// </summary>
        private Type fieldType;
        string fieldTypeAsString;
        private ClauseOperator searchOperator;
        private string value = String.Empty;
        private GroupOperator groupOperator = GroupOperator.And;

        #endregion Private Class Data

        #region Properties

        public string FieldName
        {
            get { return this.field; }
            set { this.field = value; }
        }

        /// <summary>
        /// Left out of XML serialization; the type travels as FieldTypeAsString and is rebuilt from
        /// it on load.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public Type FieldType
        {
            get { return this.fieldType; }
            // Stores FullName, which has no assembly part, so the string form is what gets
            // serialized.
            set { this.fieldType = value; this.fieldTypeAsString = this.fieldType.FullName; }
        }

        public string FieldTypeAsString
        {
            get { return this.fieldTypeAsString; }
            // Type.GetType resolves a name without an assembly qualifier only from the calling
            // assembly and the core library and returns null when it is not found; a null
            // FieldType matches no branch in CompareSingleClause or CompareMathValues, so the
            // condition evaluates to false.
            set { this.fieldTypeAsString = value; this.fieldType = System.Type.GetType(this.fieldTypeAsString); }
        }

        public ClauseOperator QueryOperator
        {
            get { return this.searchOperator; }
            set { this.searchOperator = value; }
        }

        public string SearchText
        {
            get { return this.value; }
            // Trimming stores "  abc " as "abc", so surrounding spaces never take part in a
            // comparison.
            set { this.value = value.Trim(); }
        }

        public GroupOperator GroupOperator
        {
            get { return this.groupOperator; }
            set { this.groupOperator = value; }
        }
        #endregion Properties

        ///////////////////////////////////////////////////////////////////////// 

        #region Ctor
        /// <summary>
        /// This constructor creates an empty condition. This object acts 
        /// a base building block for the search.
        /// </summary>
        public SingleCondition()
        {

        }
        #endregion Ctor
    }
    #endregion SingleCondition

    #region QuickSearch

    /// <summary>
    /// Holds the free text for FullSearch together with its terms; setting SearchText rebuilds
    /// SearchTextArray every time.
    /// </summary>
    public class QuickSearch
    {
        #region Properties

        public string SearchText
        {
            get { return this.text; }
            set {
                this.text = value;
                // Splits on spaces and drops empty entries, so "red  car " gives ["red", "car"],
                // and text made only of spaces gives an empty array.
                this.SearchTextArray = this.text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            }
        }

        public string[] SearchTextArray
        {
            get { return this.searchTextArray; }
            set { this.searchTextArray = value; }
        }
        #endregion Properties

        #region Fields

        private string text = String.Empty;
        /// <summary>
        /// Stays null until SearchText is assigned, because the field initializer of text does not
        /// run the property setter.
        /// </summary>
        private string[] searchTextArray = null;
        #endregion Fields
    }

    #endregion QuickSearch

    #region SearchEngine

    /// <summary>
    /// Holds no state besides one FuzzySearch helper, so one instance can filter several tables in
    /// turn.
    /// </summary>
    public class SearchEngine
    {
        #region Fields

        private FuzzySearch fuzzy = new FuzzySearch();

        #endregion Fields

        #region Constructors

        public SearchEngine()
        {
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Keeps a row when any of its columns matches. Each cell is turned into text and tested,
        /// and the first matching column imports the row and breaks out, so a row is imported at
        /// most once. Fuzzy mode compares the whole search text with each space-separated word of
        /// the cell. Otherwise, a single term is matched as a case-insensitive regular expression,
        /// and several terms match when any one of them occurs in the cell.
        /// </summary>
        public DataTable FullSearch(DataTable table, SearchData sd)
        {
            // Built on the first single-term test and reused for every later cell, so the pattern
            // is compiled once per call.
            Regex regex = null;

            // Clone copies columns and constraints but no rows. BeginLoadData suspends
            // notifications, index upkeep and constraints while rows are imported, and EndLoadData
            // restores them.
            DataTable data = table.Clone();
            data.BeginLoadData();
            // Turns the setting into a 0 to 1 similarity threshold. The default 5 gives 0.5, so a
            // word passes when its edit distance is at most half the length of the longer word.
            double fuzziness = sd.Fuzziness / 10;

            foreach (DataRow row in table.Rows)
            {
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    // A DBNull cell becomes an empty string here.
                    string text = row[i].ToString();

                    if (sd.FuzzySearch)
                    {
                        // Splitting without removing empty entries turns double spaces into empty
                        // words; an empty word scores similarity 0 against a non-empty search
                        // text.
                        string[] sentence = text.Split(new char[] { ' ' });

                        List<string> result = fuzzy.Search(sd.Search.SearchText, sentence, fuzziness);
                        bool match = (result.Count > 0) ? true : false;
                        if (match)
                        {
                            data.ImportRow(row);
                            break;
                        }
                    }
                    else
                    {
                        // The pattern is the full SearchText, including any surrounding spaces
                        // that the split dropped, so characters such as '.' or '(' keep their
                        // regex meaning. An empty term array, from text made only of spaces, takes
                        // the else branch and matches nothing.
                        if (sd.Search.SearchTextArray.Length == 1)
                        {
                            if (regex == null) regex = new Regex(sd.Search.SearchText, RegexOptions.IgnoreCase);
                            if (regex.IsMatch(text))
                            {
                                data.ImportRow(row);
                                break;
                            }
                        }
                        else
                        {
                            bool found = false;
                            foreach (string t in sd.Search.SearchTextArray)
                            {
                                // IndexOf(string) compares case-sensitively under the current
                                // culture, unlike the single-term regex path, which ignores case.
                                if (text.IndexOf(t) > -1)
                                {
                                    found = true;
                                    break;
                                }
                            }
                            if (found)
                            {
                                data.ImportRow(row);
                                break;
                            }
                        }
                    }
                }
            }
            data.EndLoadData();
            return data;
        }

        /// <summary>
        /// Evaluates the condition for each row and imports the matching rows into a copy of the
        /// schema. When SingleClause is null, GroupClause must be set, because it is walked for
        /// every row.
        /// </summary>
        public DataTable Search(DataTable table, SearchData sd)
        {
            DataTable data = table.Clone();
            data.BeginLoadData();

            SingleCondition singleClause = sd.SingleClause;
            ConditionGroup gruppeClause = sd.GroupClause;

            foreach (DataRow row in table.Rows)
            {
                bool match = false;
                if (singleClause != null)       // we have only a single where clause
                {
                    match = this.CompareSingleClause(singleClause, row);
                }
                else                                // we have group clauses
                {
                    match = this.CompareClauseGruppe(gruppeClause, row);
                }
                if (match)
                {
                    data.ImportRow(row);
                }
            }
            data.EndLoadData();
            return data;
        }

        #region ClauseGroup

        /// <summary>
        /// Evaluates one node recursively. Each side uses its child group when there is one and its
        /// single condition otherwise, so every side needs one of the two. Both sides are evaluated
        /// before they are combined, so an exception from the right side surfaces even when the
        /// left side already decides the result. Example: for (Price &gt; 10 AND Qty &lt; 5) OR
        /// Name = "x", a row with Price 20, Qty 9 and Name "x" gives false on the left and true on
        /// the right, and the Or returns true.
        /// </summary>
        private bool CompareClauseGruppe(ConditionGroup gruppeData, DataRow dataRow)
        {
            bool leftMatch = false;
            bool rightMatch = false;
            // Check left clause
            ConditionGroup leftGruppe = gruppeData.GroupLeftClause;
            if (leftGruppe != null)
            {
                leftMatch = this.CompareClauseGruppe(leftGruppe, dataRow);
            }
            else
            {
                leftMatch = this.CompareSingleClause(gruppeData.SingleLeftClause, dataRow);
            }
            // Check right clause
            ConditionGroup rightGruppe = gruppeData.GroupRightClause;
            if (rightGruppe != null)
            {
                rightMatch = this.CompareClauseGruppe(rightGruppe, dataRow);
            }
            else
            {
                rightMatch = this.CompareSingleClause(gruppeData.SingleRightClause, dataRow);
            }
            // Handle the result of the left and right clause
            bool result1 = false;
            if (gruppeData.GroupOperator == GroupOperator.And)
            {
                // Conditional form of leftMatch && rightMatch.
                result1 = leftMatch ? rightMatch : false;
            }
            else
            {
                // Conditional form of leftMatch || rightMatch.
                result1 = leftMatch ? true : rightMatch;
            }
            return result1;
        }
        #endregion ClauseGroup

        #region CompareSingleClause

        /// <summary>
        /// Reads the cell by column name and chooses the comparison by the condition's declared
        /// type. String, Guid and byte[] go to text comparison, DateTime goes to date comparison,
        /// and every other type goes to numeric parsing. A FormatException from parsing, for
        /// example an empty cell or "abc" in an Int32 column, is rethrown as a plain Exception that
        /// names the search value, field and type. Other exceptions, such as the one for an unknown
        /// column name, pass through unchanged.
        /// </summary>
        private bool CompareSingleClause(SingleCondition sc, DataRow row)
        {
            bool result = false;
            try
            {
                string cellText = row[sc.FieldName].ToString();
                if ((sc.FieldType == SystemTypeUtil.stringType) || sc.FieldType == SystemTypeUtil.guidType)
                    result = this.CompareStringValues(sc, cellText);
                else if (sc.FieldType == SystemTypeUtil.dateTime)
                    result = this.CompareDateTimeValues(sc, cellText);
                else if (sc.FieldType == SystemTypeUtil.byteArray)
                    result = this.CompareStringValues(sc, cellText);                     
                else
                    result = this.CompareMathValues(sc, cellText);
            }
            catch (FormatException)
            {
                throw new Exception(String.Format("Could not format the search value:'{0}' for the field:'{1}' and type:'{2}'", sc.SearchText, sc.FieldName, sc.FieldType));
            }
            return result;
        }
        #endregion CompareSingleClause

        #region CompareStringValues

        /// <summary>
        /// Applies a text operator. Any operator without a case here, including RegExpression and
        /// all Math and DateTime operators, leaves the result false.
        /// </summary>
        private bool CompareStringValues(SingleCondition sc, string textValue)
        {
            bool result = false;
            switch (sc.QueryOperator)
            {
                case ClauseOperator.Equal:
                    // string.Equals without a comparison argument is ordinal and case-sensitive,
                    // so Equal behaves the same as EqualMatchCase.
                    result = textValue.Equals(sc.SearchText);
                    break;

                case ClauseOperator.NotEqual:
                    result = !textValue.Equals(sc.SearchText);
                    break;

                case ClauseOperator.EqualsIgnoreCase:
                    result = textValue.Equals(sc.SearchText, StringComparison.OrdinalIgnoreCase);
                    break;

                case ClauseOperator.EqualMatchCase:
                    result = textValue.Equals(sc.SearchText, StringComparison.Ordinal);
                    break;

                case ClauseOperator.Contains:
                    // Ordinal and case-sensitive, unlike EndsWith and StartsWith below, which
                    // ignore case; an empty search text is contained in every cell.
                    result = textValue.Contains(sc.SearchText);
                    break;

                case ClauseOperator.EndsWith:
                    result = textValue.EndsWith(sc.SearchText, StringComparison.OrdinalIgnoreCase);
                    break;

                case ClauseOperator.StartsWith:
                    result = textValue.StartsWith(sc.SearchText, StringComparison.OrdinalIgnoreCase);
                    break;

                case ClauseOperator.FuzzySearch:
                    string[] sentence = textValue.Split(new char[] { ' ' });
                    // Uses a fixed threshold of 0.5 and does not consult SearchData.Fuzziness,
                    // which only FullSearch reads.
                    List<string> res = fuzzy.Search(sc.SearchText, sentence, 0.5);
                    result = (res.Count > 0) ? true : false;
                    break;

                case ClauseOperator.IndexOfAny:
                    // Matches when the cell contains any single character of the search text, so
                    // "xyz" matches "box". An empty search text gives an empty character set and
                    // never matches.
                    char[] anyOf = sc.SearchText.ToCharArray();
                    int anyIndex = textValue.IndexOfAny(anyOf);
                    result = (anyIndex == -1) ? false : true;
                    break;
            }
            return result;
        }
        #endregion CompareStringValues

        #region CompareMathValues

        /// <summary>
        /// Parses both the cell text and the search text as the field's numeric type using the
        /// current culture's format; Int16, Int32 and Int64 all widen to long. A field type outside
        /// these returns false. A parse failure throws a FormatException that CompareSingleClause
        /// wraps, but a value beyond the type's range throws an OverflowException, which passes
        /// through unwrapped.
        /// </summary>
        private bool CompareMathValues(SingleCondition sc, string valuestr)
        {
            bool result = false;

            if (sc.FieldType == SystemTypeUtil.int16Type || sc.FieldType == SystemTypeUtil.int32Type || sc.FieldType == SystemTypeUtil.int64Type)
            {
                long value = long.Parse(valuestr);
                long svalue = long.Parse(sc.SearchText);
                result = this.CompareIntValues(value, svalue, sc);
            }
            else if (sc.FieldType == SystemTypeUtil.doubleType)
            {
                double value = double.Parse(valuestr);
                double svalue = double.Parse(sc.SearchText);
                result = this.CompareDoubleValues(value, svalue, sc);
            }
            else if (sc.FieldType == SystemTypeUtil.decimalType)
            {
                decimal value = decimal.Parse(valuestr);
                decimal svalue = decimal.Parse(sc.SearchText);
                result = this.CompareDecimalValues(value, svalue, sc);
            }
            else if (sc.FieldType == SystemTypeUtil.floatType)
            {
                float value = float.Parse(valuestr);
                float svalue = float.Parse(sc.SearchText);
                result = this.CompareFloatValues(value, svalue, sc);
            }
            return result;
        }

        /// <summary>
        /// The cell value is the left operand, so MathBigger with cell 7 and search 5 tests 7 &gt;
        /// 5 and matches. Operators outside the Math set leave the result false.
        /// </summary>
        private bool CompareIntValues(long value, long svalue, SingleCondition sc)
        {
            bool result = false;
            switch (sc.QueryOperator)
            {
                case ClauseOperator.MathEqual:
                    result = (value == svalue);
                    break;

                case ClauseOperator.MathEqualOrBigger:
                    result = (value >= svalue);
                    break;

                case ClauseOperator.MathEqualOrSmaller:
                    result = (value <= svalue);
                    break;

                case ClauseOperator.MathSmaller:
                    result = (value < svalue);
                    break;

                case ClauseOperator.MathBigger:
                    result = (value > svalue);
                    break;

                case ClauseOperator.MathNotEqual:
                    result = !(value == svalue);
                    break;
            }
            return result;
        }

        /// <summary>
        /// Same operator table for decimal, which compares by value, so 1.10 and 1.1 are equal.
        /// </summary>
        private bool CompareDecimalValues(decimal value, decimal svalue, SingleCondition sc)
        {
            bool result = false;
            switch (sc.QueryOperator)
            {
                case ClauseOperator.MathEqual:
                    result = (value == svalue);
                    break;

                case ClauseOperator.MathEqualOrBigger:
                    result = (value >= svalue);
                    break;

                case ClauseOperator.MathEqualOrSmaller:
                    result = (value <= svalue);
                    break;

                case ClauseOperator.MathSmaller:
                    result = (value < svalue);
                    break;

                case ClauseOperator.MathBigger:
                    result = (value > svalue);
                    break;

                case ClauseOperator.MathNotEqual:
                    result = (value != svalue);
                    break;
            }
            return result;
        }

        /// <summary>
        /// Same operator table for double, using exact equality for MathEqual and MathNotEqual.
        /// </summary>
        private bool CompareDoubleValues(double value, double svalue, SingleCondition sc)
        {
            bool result = false;
            switch (sc.QueryOperator)
            {
                case ClauseOperator.MathEqual:
                    result = (value == svalue);
                    break;

                case ClauseOperator.MathEqualOrBigger:
                    result = (value >= svalue);
                    break;

                case ClauseOperator.MathEqualOrSmaller:
                    result = (value <= svalue);
                    break;

                case ClauseOperator.MathSmaller:
                    result = (value < svalue);
                    break;

                case ClauseOperator.MathBigger:
                    result = (value > svalue);
                    break;

                case ClauseOperator.MathNotEqual:
                    result = !(value == svalue);
                    break;
            }
            return result;
        }

        /// <summary>
        /// Same operator table for float, with both sides parsed to single precision.
        /// </summary>
        private bool CompareFloatValues(float value, float svalue, SingleCondition sc)
        {
            bool result = false;
            switch (sc.QueryOperator)
            {
                case ClauseOperator.MathEqual:
                    result = (value == svalue);
                    break;

                case ClauseOperator.MathEqualOrBigger:
                    result = (value >= svalue);
                    break;

                case ClauseOperator.MathEqualOrSmaller:
                    result = (value <= svalue);
                    break;

                case ClauseOperator.MathSmaller:
                    result = (value < svalue);
                    break;

                case ClauseOperator.MathBigger:
                    result = (value > svalue);
                    break;

                case ClauseOperator.MathNotEqual:
                    result = !(value == svalue);
                    break;
            }
            return result;
        }

        #endregion CompareMathValues

        #region CompareDateTimeValues

        /// <summary>
        /// Parses both sides with DateTime.Parse under the current culture. Unlike the numeric
        /// path, a cell or search text that does not parse makes the condition false instead of
        /// throwing, so empty cells simply do not match. Operators outside the DateTime set also
        /// give false.
        /// </summary>
        private bool CompareDateTimeValues(SingleCondition sc, string textValue)
        {
            bool result = false;
            DateTime dt1;
            try
            {
                dt1 = dt1 = DateTime.Parse(textValue);
            }
            catch
            {
                try
                {
                    dt1 = DateTime.Parse(textValue);
                }
                catch
                {
                    return false;
                }                
            }
            DateTime dt2;
            try
            {
                dt2 = DateTime.Parse(sc.SearchText);
            }
            catch {
                return false;
            }                
            // DateTime.Compare orders by ticks alone and ignores Kind. A cell one day before the
            // search date gives a negative value, zero means the same instant, and a positive
            // value means later.
            int diff = DateTime.Compare(dt1, dt2);
            switch (sc.QueryOperator)
            {
                case ClauseOperator.DateTimeEqual:
                    // Equality is to the tick, so a search text holding only a date matches only
                    // cells at midnight of that day.
                    result = (diff == 0) ? true : false;
                    break;

                case ClauseOperator.DateTimeNotEqual:
                    result = (diff == 0) ? false : true;
                    break;

                case ClauseOperator.DateTimeEarlier:
                    // Matches when the cell's date is earlier than the search date.
                    result = (diff < 0) ? true : false;
                    break;

                case ClauseOperator.DateTimeLater:
                    // Matches when the cell's date is later than the search date.
                    result = (diff > 0) ? true : false;
                    break;
            }
            return result;
        }
        #endregion CompareDateTimeValues
        #endregion Methods
    }


    #endregion SearchEngine

    #region ClauseOperators

    /// <summary>
    /// This class represents the type of query for the basic building block of the search.
    /// </summary>
    [Serializable]
    public enum ClauseOperator
    {
        /// <summary>
        /// Numbered in families: text operators start at 1, numeric operators at 500 and date
        /// operators at 1000. The engine picks a comparison by field type, not by these ranges, so
        /// a mismatched operator simply yields false.
        /// </summary>
        Equal = 1,
        NotEqual = 2,
        EqualsIgnoreCase = 3,
        EqualMatchCase = 4,
        Contains = 5,
        EndsWith = 6,
        StartsWith = 7,
        IndexOfAny = 8,
        RegExpression = 9,
        FuzzySearch = 10,

        MathEqual = 500,
        MathNotEqual = 501,
        MathBigger = 502,
        MathSmaller = 503,
        MathEqualOrBigger = 504,
        MathEqualOrSmaller = 505,

        DateTimeEqual = 1000,
        DateTimeNotEqual = 1001,
        DateTimeEarlier = 1002,
        DateTimeLater = 1003
    }
    #endregion ClauseOperators

    #region ConditionGroup
    /// <summary>
    /// This class is a container for a group of query parameters.  Any complex where clause will have internal query groups.
    /// </summary>
    /// <remarks>
    ///		<para>
    ///  This class is the heart of serializing, it stores all the query parameters. This object 
    ///  is repursively linked to other RecordSearchGroups through the left and right clause sections 
    ///  of each object. The way this object was set up was to imitate a logic <B><U>Binary</U></B> 
    ///  tree, which can be serialized uniformly without ever loosing its structure or meaning. Each 
    ///  tree node contains a GroupOperator and two connections, one to the left node and one to the 
    ///  right node. If the node has comparison paramenters (and does not link to other nodes) the 
    ///	 comparison parameters are stored in the connection node. This structure can also 
    ///	 represent all RDBMS query paramenters.
    ///	
    ///		</para>
    /// </remarks>
    public class ConditionGroup : BaseSearchClause
    {
        #region Private class data

        /// <summary>
        /// On each side the group child takes precedence, and CompareClauseGruppe reads the single
        /// condition only when the group on that side is null.
        /// </summary>
        private SingleCondition singlerightClause;
        private ConditionGroup rightClause;
        private ConditionGroup leftClause;
        private SingleCondition singleleftClause;
        /// <summary>
        /// Joins the two sides; an unset value is And, the enum's first member.
        /// </summary>
        private GroupOperator groupOperator;

        #endregion Private class data

        #region Properties

        public SingleCondition SingleRightClause
        {
            get { return this.singlerightClause; }
            set { this.singlerightClause = value; }
        }

        public ConditionGroup GroupRightClause
        {
            get { return this.rightClause; }
            set { this.rightClause = value; }
        }

        public ConditionGroup GroupLeftClause
        {
            get { return this.leftClause; }
            set { this.leftClause = value; }
        }

        public SingleCondition SingleLeftClause
        {
            get { return this.singleleftClause; }
            set { this.singleleftClause = value; }
        }

        public GroupOperator GroupOperator
        {
            get { return this.groupOperator; }
            set { this.groupOperator = value; }
        }
        #endregion Properties

        ///////////////////////////////////////////////////////////////////////// 
    }
    #endregion ConditionGroup
}
