/*
 * Filters an in-memory DataTable into a new table with the same schema, keeping the rows that
 * match a SearchDefinition. FullSearch checks every column of a row against free search text,
 * either as case-insensitive substrings or fuzzily word by word. Search instead evaluates the
 * definition's field conditions: a single condition is tested directly, and several are chained
 * into nested groups combined left to right with their And/Or operators. Each condition is routed
 * by field type to a string, date or numeric comparer, which applies the condition's operator to
 * the row value and the parsed search value.
 */
using System;
using System.Data;
using Cymevio.Common.SystemX;
using Cymevio.Core;
using Cymevio.Database.Provider;
using Cymevio.Database.Objects;
using System.Text.RegularExpressions;
using System.Data.Common;
using System.CodeDom.Compiler;
using System.Globalization;
using Cymevio.Common;
using Cymevio.Common.Xml;

namespace Cymevio.Database.Search
{
    /// <summary>
    /// Main class for doing the search.
    /// </summary>
    public class SearchEngine
    {
        /// <summary>
        /// Shared by FullSearch and by the FuzzySearch operator of CompareStringValues.
        /// </summary>
        private readonly FuzzySearch fuzzy = new FuzzySearch();

        public DataTable FullSearch(DataTable table, SearchDefinition sd)
        {
            // Schema-only copy; matching rows are imported into it and it is returned as the
            // result.
            var newtable = table.Clone();
            newtable.Locale = CultureInfo.InvariantCulture;
            // BeginLoadData suspends notifications, index upkeep and constraints until EndLoadData
            // below.
            newtable.BeginLoadData();
            // EnforceConstraints lives on the DataSet, so a table without one is first placed in a
            // new DataSet so the flag can be set.
            if (newtable.DataSet == null)
            {
                var dataSet = new DataSet();
                dataSet.Tables.Add(newtable);
            }

            // Turning constraints off keeps ImportRow from rejecting rows over key or uniqueness
            // rules copied into the cloned schema.
            newtable.DataSet.EnforceConstraints = false;

            // Fuzziness is scaled down by ten, so a setting of 7 passes 0.7 to the fuzzy matcher.
            double fuzziness = sd.Fuzziness / 10.0;
            foreach (DataRow row in table.Rows)
            {
                bool imported = false;
                // Columns are scanned only until the row has been imported once, so a row matching
                // in several columns is not added twice.
                for (int i = 0; i < table.Columns.Count && !imported; i++)
                {
                    string itemStr = row[i].ToString();

                    if (sd.FuzzySearch)
                    {
                        // The cell text is split on single spaces so each word is tried on its own
                        // against the search text.
                        string[] attachedValues = itemStr.Split(' ');

                        var matches = fuzzy.Search(sd.Search.SearchText, attachedValues, fuzziness);
                        if (matches.Count > 0)
                        {
                            newtable.ImportRow(row);
                            // Leaves the column loop directly, which is why imported is not set on
                            // this path.
                            break;
                        }
                    }
                    else
                    {
                        // Any one search term found as a case-insensitive ordinal substring is
                        // enough; for example 'ann' matches a cell holding 'Joanna'.
                        foreach (string searchItem in sd.Search.SearchTextArray)
                        {
                            if (itemStr.IndexOf(searchItem, StringComparison.OrdinalIgnoreCase) != -1)
                            {
                                newtable.ImportRow(row);
                                imported = true;
                                break;
                            }
                        }
                    }
                }
            }

            newtable.EndLoadData();
            return newtable;
        }

        /// <summary>
        /// Evaluates the definition's conditions against each row and returns the matching rows in
        /// a schema-only copy of the table.
        /// </summary>
        public DataTable Search(DataTable table, SearchDefinition sd)
        {
            var newtable = table.Clone();
            newtable.BeginLoadData();

            // A single condition is tested directly; otherwise the groups built below are used, so
            // Conditions must hold at least one entry.
            SearchCondition sc = sd.Conditions.Count == 1 ? sd.Conditions[0] : null;
            ConditionGroup gruppeData = null;
            // Builds a left-nested chain: for conditions A, B, C the loop yields (A opB B) and
            // then ((A opB B) opC C), with each operator taken from the right-hand condition. The
            // chain is evaluated strictly left to right, so And has no precedence over Or.
            for (int i = 1; i < sd.Conditions.Count; i++)
                gruppeData = new ConditionGroup { GroupLeftClause = gruppeData, SingleLeftClause = sd.Conditions[i - 1],
                    GroupOperator = sd.Conditions[i].GroupOperator, SingleRightClause = sd.Conditions[i] };

            foreach (DataRow row in table.Rows)
            {
                bool addrow = false;
                if (sc != null)
                    addrow = this.CompareSingleClause(sc, row);
                else
                    addrow = this.CompareClauseGruppe(gruppeData, row);

                if (addrow)
                    newtable.ImportRow(row);
            }

            newtable.EndLoadData();
            return newtable;
        }

        /// <summary>
        /// Recursively evaluates one group: a nested left group takes priority over
        /// SingleLeftClause, and likewise on the right. Both sides are always evaluated before the
        /// operator is applied, so there is no short-circuiting.
        /// </summary>
        private bool CompareClauseGruppe(ConditionGroup gruppeData, DataRow dataRow)
        {
            bool leftclause = false;
            bool rightclause = false;

            ConditionGroup gruppeleft = gruppeData.GroupLeftClause;
            if (gruppeleft != null)
                leftclause = this.CompareClauseGruppe(gruppeleft, dataRow);
            else
                leftclause = this.CompareSingleClause(gruppeData.SingleLeftClause, dataRow);

            ConditionGroup gruppeRight = gruppeData.GroupRightClause;
            if (gruppeRight != null)
                rightclause = this.CompareClauseGruppe(gruppeRight, dataRow);
            else
                rightclause = this.CompareSingleClause(gruppeData.SingleRightClause, dataRow);


            bool retner = false;

            // Any operator other than And is treated as Or.
            if (gruppeData.GroupOperator == AndOrOperator.And)
                retner = leftclause && rightclause;
            else
                retner = leftclause || rightclause;

            return retner;
        }

        /// <summary>
        /// Dispatches one condition by its declared field type. Strings, GUIDs and byte arrays are
        /// all compared through their ToString text, dates through DateTime comparison, and every
        /// other type through the numeric path.
        /// </summary>
        private bool CompareSingleClause(SearchCondition sc, DataRow row)
        {
            bool ret = false;
            try
            {
                object valobj = row[sc.FieldName];
                // The DBNULL operator is decided here for every field type, before any
                // type-specific parsing could fail on a null value.
                if (sc.Operator == SearchOperator.DBNULL)
                    return valobj is DBNull;

                if (sc.FieldType == SystemTypeUtil.stringType || sc.FieldType == SystemTypeUtil.guidType)
                    ret = this.CompareStringValues(sc, valobj);
                else if (sc.FieldType == SystemTypeUtil.dateTime)
                    ret = this.CompareDateTimeValues(sc, valobj);
                else if (sc.FieldType == SystemTypeUtil.byteArray)
                    ret = this.CompareStringValues(sc, valobj);
                else
                    ret = this.CompareNumericValues(sc, valobj);
            }
            catch (FormatException)
            {
                // Parse failures inside the comparers are rethrown with the search value, field
                // name and type in the message; other exceptions, such as a missing column, pass
                // through unchanged.
                throw new Exception(
                    string.Format("Could not format the search value:'{0}' for the field:'{1}' and type:'{2}'",
                    sc.SearchValueAsText, sc.FieldName, sc.FieldType));
            }
            return ret;

        }

        /**
        <summary>String comparison</summary>
        */
        public bool CompareStringValues(SearchCondition scon, object value)
        {
            // A DBNull value gives an empty string here, so it can satisfy Empty or NotEquals but
            // not Contains with a non-empty search value.
            string valStr = value.ToString();

            bool ret = false;
            switch (scon.Operator)
            {
                // Plain Equals is an ordinal, case-sensitive comparison, giving the same result as
                // EqualsMatchCase.
                case SearchOperator.Equals:
                    ret = valStr.Equals(scon.SearchValueAsText);
                    break;
                case SearchOperator.NotEquals:
                    ret = !valStr.Equals(scon.SearchValueAsText);
                    break;
                case SearchOperator.EqualsIgnoreCase:
                    ret = valStr.Equals(scon.SearchValueAsText, StringComparison.OrdinalIgnoreCase);
                    break;
                case SearchOperator.EqualsMatchCase:
                    ret = valStr.Equals(scon.SearchValueAsText, StringComparison.Ordinal);
                    break;
                case SearchOperator.ContainsIgnoreCase:
                    ret = valStr.IndexOf(scon.SearchValueAsText,
                        StringComparison.OrdinalIgnoreCase) != -1 ? true : false;
                    break;
                // Contains is ordinal and case-sensitive, unlike ContainsIgnoreCase, while
                // StartsWith and EndsWith below ignore case.
                case SearchOperator.Contains:
                    ret = valStr.Contains(scon.SearchValueAsText);
                    break;
                case SearchOperator.EndsWith:
                    ret = valStr.EndsWith(scon.SearchValueAsText,
                        StringComparison.OrdinalIgnoreCase);
                    break;
                case SearchOperator.StartsWith:
                    ret = valStr.StartsWith(scon.SearchValueAsText,
                        StringComparison.OrdinalIgnoreCase);
                    break;
                // Unlike FullSearch, this operator uses a fixed fuzziness of 0.5 and tries each
                // space-separated word of the value.
                case SearchOperator.FuzzySearch:
                    string[] test2 = valStr.Split(' ');
                    var matches = fuzzy.Search(scon.SearchValueAsText, test2, 0.5);
                    ret = matches.Count > 0 ? true : false;
                    break;
                // The pattern must match the whole value; for example 'Sm?th*' matches 'Smith Jr'
                // but not 'A Smith'.
                case SearchOperator.Wildcard:
                    var wildcard = new Wildcard(scon.SearchValueAsText, RegexOptions.IgnoreCase);
                    ret = wildcard.IsMatch(valStr);
                    break;
                // True when the value contains at least one of the characters of the search text;
                // for example '@#' matches any value containing @ or #.
                case SearchOperator.IndexOfAny:
                    var chars = scon.SearchValueAsText.ToCharArray();
                    ret = valStr.IndexOfAny(chars) == -1 ? false : true;
                    break;
                case SearchOperator.Empty:
                    ret = valStr == string.Empty;
                    break;
            }
            // Operators not listed for strings leave the result false.
            return ret;
        }

        /**
        <summary>Date comparison</summary>
        */
        public bool CompareDateTimeValues(SearchCondition sc, object value)
        {
            string valStr = value.ToString();

            bool ret = false;

            DateTime dt;
            // The row value is used directly when it is already a DateTime. Otherwise its text is
            // parsed with the current culture, and text that does not parse, including DBNull's
            // empty string, makes the condition false rather than throwing.
            if (value is DateTime)
            {
                dt = (DateTime)value;
            }
            else
            {
                try
                {
                    dt = DateTime.Parse(valStr);
                }
                catch
                {
                    return false;
                }
            }

            DateTime valueDate = sc.SearchValueDate;
            // DateTime.Compare compares ticks only, so two values with different Kind but equal
            // ticks count as equal.
            int comp = DateTime.Compare(dt, valueDate);

            switch (sc.Operator)
            {
                case SearchOperator.DateTimeEquals:
                    ret = comp == 0 ? true : false;
                    break;
                case SearchOperator.DateTimeNotEquals:
                    ret = comp != 0 ? true : false;
                    break;
                case SearchOperator.DateTimeEarlier:
                    ret = comp < 0 ? true : false;
                    break;
                case SearchOperator.DateTimeLater:
                    ret = comp > 0 ? true : false;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Entry point for numeric comparison.
        /// </summary>
        /// <param name="sc"></param>
        /// <param name="valobj"></param>
        /// <returns></returns>
        public bool CompareNumericValues(SearchCondition sc, object valobj)
        {
            // Null, DBNull and empty text never match a numeric condition; DBNull is ruled out
            // through its empty ToString result.
            if (valobj == null)
                return false;

            string value = valobj.ToString();
            if (value == string.Empty)
                return false;

            bool ret = false;
            // The three integer types are all parsed as Int64, so an Int16 column compares against
            // SearchValueAsLong like any other integer.
            if (sc.FieldType == SystemTypeUtil.int16Type ||
                sc.FieldType == SystemTypeUtil.int32Type ||
                sc.FieldType == SystemTypeUtil.int64Type)
            {
                // Parsing uses the current culture; a FormatException here is wrapped by
                // CompareSingleClause, while an OverflowException is not.
                Int64 val = Int64.Parse(value);
                ret = this.CompareIntValues(sc, val, valobj, sc.SearchValueAsLong);
            }
            else if (sc.FieldType == SystemTypeUtil.doubleType)
            {
                double val = Double.Parse(value);
                ret = this.CompareDoubleValues(val, sc.SearchValueAsDouble, sc);
            }
            else if (sc.FieldType == SystemTypeUtil.decimalType)
            {
                Decimal val = Decimal.Parse(value);
                ret = this.CompareDecimalValues(val, sc.SearchValueAsDecimal, sc);
            }
            else if (sc.FieldType == SystemTypeUtil.floatType)
            {
                float val = float.Parse(value);
                ret = this.CompareFloatValues(val, sc.SearchValueAsFloat, sc);
            }

            // Field types outside the listed integer, double, decimal and float types return
            // false.
            return ret;
        }


        /**
        <summary>Integer comparison</summary>
        <param name="value">The column value.</param>
        <param name="svalue">The search value.</param>
        */
        public bool CompareIntValues(SearchCondition sc, Int64 value, object valueobj, Int64 svalue)
        {
            // valueobj is consulted only by the DBNULL case; the other cases compare the parsed
            // value with the search value.
            bool ret = false;

            switch (sc.Operator)
            {
                case SearchOperator.NumericEquals:
                    ret = value == svalue;
                    break;
                case SearchOperator.NumericEqualsOrBigger:
                    ret = value >= svalue;
                    break;
                case SearchOperator.NumericEqualsOrSmaller:
                    ret = value <= svalue;
                    break;
                case SearchOperator.NumericSmaller:
                    ret = value < svalue;
                    break;
                case SearchOperator.NumericBigger:
                    ret = value > svalue;
                    break;
                case SearchOperator.NumericNotEquals:
                    ret = !(value == svalue);
                    break;
                case SearchOperator.DBNULL:
                    ret = valueobj is DBNull;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Decimal comparison
        /// </summary>
        /// <param name="value"></param>
        /// <param name="svalue"></param>
        /// <param name="sc"></param>
        /// <returns></returns>
        public bool CompareDecimalValues(decimal value, decimal svalue, SearchCondition sc)
        {
            // Decimal comparison is exact in base ten, so 0.1 and 0.10 compare equal despite their
            // different scale.
            bool ret = false;

            switch (sc.Operator)
            {
                case SearchOperator.NumericEquals:
                    ret = value == svalue;
                    break;
                case SearchOperator.NumericEqualsOrBigger:
                    ret = value >= svalue;
                    break;
                case SearchOperator.NumericEqualsOrSmaller:
                    ret = value <= svalue;
                    break;
                case SearchOperator.NumericSmaller:
                    ret = value < svalue;
                    break;
                case SearchOperator.NumericBigger:
                    ret = value > svalue;
                    break;
                case SearchOperator.NumericNotEquals:
                    ret = value != svalue;
                    break;
            }
            return ret;
        }

        /**
        <summary>Double comparison</summary>
        <param name="value">The column value.</param>
        <param name="svalue">The search value.</param>
        */
        public bool CompareDoubleValues(double value, double svalue, SearchCondition sc)
        {
            bool ret = false;

            switch (sc.Operator)
            {
                // Equality is exact, so values that differ only by rounding do not match. A NaN
                // value is never equal to anything, so NumericNotEquals is true for it.
                case SearchOperator.NumericEquals:
                    ret = value == svalue;
                    break;
                case SearchOperator.NumericEqualsOrBigger: 
                    ret = value >= svalue;
                    break;
                case SearchOperator.NumericEqualsOrSmaller:
                    ret = value <= svalue;
                    break;
                case SearchOperator.NumericSmaller:
                    ret = value < svalue;
                    break;
                case SearchOperator.NumericBigger:
                    ret = value > svalue;
                    break;
                case SearchOperator.NumericNotEquals:
                    ret = !(value == svalue);
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Same operator table as the double comparer, applied to single-precision values.
        /// </summary>
        private bool CompareFloatValues(float value, float svalue, SearchCondition sc)
        {
            bool ret = false;
            switch (sc.Operator)
            {
                case SearchOperator.NumericEquals:
                    ret = value == svalue;
                    break;
                case SearchOperator.NumericEqualsOrBigger:
                    ret = value >= svalue;
                    break;
                case SearchOperator.NumericEqualsOrSmaller:
                    ret = value <= svalue;
                    break;
                case SearchOperator.NumericSmaller:
                    ret = value < svalue;
                    break;
                case SearchOperator.NumericBigger:
                    ret = value > svalue;
                    break;
                case SearchOperator.NumericNotEquals:
                    ret = !(value == svalue);
                    break;
            }
            return ret;
        }
    }
}
