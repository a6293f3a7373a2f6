#region

using System;
using Cymevio.Common.SystemX;

#endregion

namespace Cymevio.Database.Search
{
#if false // SearchFunction.cs and EditOperator.cs declare these
    public enum SearchFunction
    {
        None,
        Contains,
        Max,
        Min,
        Top,
        Custom
    };

    public enum EditOperator
    {
        Replace,
        ReplaceIgnoreCase,
        ExactWordMatchAndReplaceIgnoreCase,
        ExactWordMatchAndReplace,
        InsertAfter,
        InsertBefore,
        Trim,
        TrimStart,
        TrimEnd,
        Remove
    }
#endif

    public enum EditBinaryOperator
    {
        BytesReplace,
        BytesExactMatchReplace,
        BytesInsertAfter,
        BytesInsertBefore,
        BytesTrim,
        BytesRemove,
        BytesContains
    };

#if false // declared in SearchOperator.cs
    public enum SearchOperator
    {
        Equals,
        NotEquals,
        EqualsMatchCase,
        EqualsIgnoreCase,
        StartsWith,
        EndsWith,
        Contains,
        ContainsIgnoreCase,
        IndexOfAny,
        RegExpression,
        FuzzySearch,
        Wildcard,
        Empty, //string.empty 
        DBNULL, // DBNull

        NumericEquals,
        NumericSmaller,
        NumericBigger,
        NumericEqualsOrBigger,
        NumericEqualsOrSmaller,
        NumericNotEquals,

        DateTimeEquals,
        DateTimeEarlier,
        DateTimeLater,
        DateTimeNotEquals,

        Length
    };
#endif

        public enum SearchBinaryOperator {
        Equals,
        NotEquals,
        Contains,
        DBNULL, // DBNull
        Length
    }

    public enum ParenthesesOperator { None, StartGroup, EndGroup };

    public class OperatorHelper
    {
        /// <summary>
        /// Only And and Or convert; None or any other value throws.
        /// </summary>
        public static String ConvertAndOrToString(AndOrOperator co)
        {
            switch (co)
            {
                case AndOrOperator.And:
                    return "AND";
                case AndOrOperator.Or:
                    return "OR";
                default:
                    throw new Exception("Gruppe operator not found:" + co.ToString());
            }
        }

        /// <summary>
        /// Match is exact and case-sensitive, so "and" throws.
        /// </summary>
        public static AndOrOperator ConvertAndOrFromString(String co)
        {
            switch (co)
            {
                case "AND":
                    return AndOrOperator.And;
                case "OR":
                    return AndOrOperator.Or;
                default:
                    throw new Exception("Gruppe operator not found:" + co);
            }
        }

        public static String ConvertGruppeToString(GroupOperator co)
        {
            switch (co)
            {
                case GroupOperator.StartGroup:
                    return "(";
                case GroupOperator.EndGroup:
                    return ")";
                case GroupOperator.None:
                    return "";
                default:
                    throw new Exception("Gruppe operator not found:" + co.ToString());
            }
        }

        public static GroupOperator ConvertGruppeFromString(String co)
        {
            switch (co)
            {
                case "(":
                    return GroupOperator.StartGroup;
                case ")":
                    return GroupOperator.EndGroup;
                case "":
                    return GroupOperator.None;
                default:
                    throw new Exception("Gruppe operator not found:" + co);
            }
        }

        /// <summary>
        /// Numeric operators map to symbols and the rest to their names.
        /// ConvertSearchOperatorFromString must map them back the same way so saved text
        /// round-trips. Length has no mapping and throws.
        /// </summary>
        public static String ConvertSearchOperator_ToString(SearchOperator co)
        {
            switch (co)
            {
                case SearchOperator.Contains:
                    return "Contains";
                case SearchOperator.ContainsIgnoreCase:
                    return "ContainsIgnoreCase";
                case SearchOperator.Equals:
                    return "Equals";
                case SearchOperator.NotEquals:
                    return "NotEquals";
                case SearchOperator.EqualsMatchCase:
                    return "EqualsMatchCase";
                case SearchOperator.EqualsIgnoreCase:
                    return "EqualsIgnoreCase";
                case SearchOperator.StartsWith:
                    return "StartsWith";
                case SearchOperator.EndsWith:
                    return "EndsWith";
                case SearchOperator.RegExpression:
                    return "RegExpression";
                case SearchOperator.FuzzySearch:
                    return "FuzzySearch";
                case SearchOperator.Wildcard:
                    return "Wildcard";
                case SearchOperator.IndexOfAny:
                    return "IndexOfAny";
                case SearchOperator.Empty:
                    return "Empty";
                case SearchOperator.DBNULL:
                    return "DBNULL";
                case SearchOperator.NumericEquals:
                    return "=";
                case SearchOperator.NumericSmaller:
                    return "<";
                case SearchOperator.NumericBigger:
                    return ">";
                case SearchOperator.NumericEqualsOrBigger:
                    return ">=";
                case SearchOperator.NumericEqualsOrSmaller:
                    return "<=";
                case SearchOperator.NumericNotEquals:
                    return "<>";
                case SearchOperator.DateTimeEquals:
                    return "DateTimeEquals";
                case SearchOperator.DateTimeEarlier:
                    return "DateTimeEarlier";
                case SearchOperator.DateTimeLater:
                    return "DateTimeLater";
                case SearchOperator.DateTimeNotEquals:
                    return "DateTimeNotEquals";

                default:
                    throw new Exception("Operator not found:" + co.ToString());
            }
        }

        /// <summary>
        /// Every branch gives the same result as co.ToString(), so ExactWordMatch values get their
        /// enum names too.
        /// </summary>
        public static string ConvertEditOperator_ToString(EditOperator co)
        {
            if (co == EditOperator.Replace)
                return EditOperator.Replace.ToString();   
            if (co == EditOperator.ReplaceIgnoreCase)
                return EditOperator.ReplaceIgnoreCase.ToString();
            if (co == EditOperator.Remove)
                return EditOperator.Remove.ToString();
            if (co == EditOperator.Trim)
                return EditOperator.Trim.ToString();
            if (co == EditOperator.TrimEnd)
                return EditOperator.TrimEnd.ToString();
            if (co == EditOperator.TrimStart)
                return EditOperator.TrimStart.ToString();
            if (co == EditOperator.InsertAfter)
                return EditOperator.InsertAfter.ToString();
            if (co == EditOperator.InsertBefore)
                return EditOperator.InsertBefore.ToString();
            return co.ToString();
        }

        /// <summary>
        /// Maps back every text that ConvertSearchOperator_ToString produces. Matching is case-sensitive.
        /// </summary>
        public static SearchOperator ConvertSearchOperatorFromString(String ope)
        {
            switch (ope)
            {
                case "Equals":
                    return SearchOperator.Equals;
                case "NotEquals":
                    return SearchOperator.NotEquals;
                case "EqualsIgnoreCase":
                    return SearchOperator.EqualsIgnoreCase;
                case "EqualsMatchCase":
                    return SearchOperator.EqualsMatchCase;
                case "StartsWith":
                    return SearchOperator.StartsWith;
                case "EndsWith":
                    return SearchOperator.EndsWith;
                case "Contains":
                    return SearchOperator.Contains;
                case "ContainsIgnoreCase":
                    return SearchOperator.ContainsIgnoreCase;
                case "IndexOfAny":
                    return SearchOperator.IndexOfAny;
                case "RegExpression":
                    return SearchOperator.RegExpression;
                case "FuzzySearch":
                    return SearchOperator.FuzzySearch;
                case "Wildcard":
                    return SearchOperator.Wildcard;
                case "Empty":
                    return SearchOperator.Empty;
                case "DBNULL":
                    return SearchOperator.DBNULL;
                case "=":
                    return SearchOperator.NumericEquals;
                case "<":
                    return SearchOperator.NumericSmaller;
                case ">":
                    return SearchOperator.NumericBigger;
                case ">=":
                    return SearchOperator.NumericEqualsOrBigger;
                case "<=":
                    return SearchOperator.NumericEqualsOrSmaller;
                case "<>":
                    return SearchOperator.NumericNotEquals;
                case "DateTimeEquals":
                    return SearchOperator.DateTimeEquals;
                case "DateTimeEarlier":
                    return SearchOperator.DateTimeEarlier;
                case "DateTimeLater":
                    return SearchOperator.DateTimeLater;
                case "DateTimeNotEquals":
                    return SearchOperator.DateTimeNotEquals;
                    
                default:
                    throw new Exception("Operator not found:" + ope);
            }
        }

        /// <summary>
        /// Accepts exactly the enum member names, matching what ConvertEditOperator_ToString
        /// produces.
        /// </summary>
        public static EditOperator ConvertEditOperatorFromString(string ope)
        {
            switch (ope)
            {
                case "Replace":
                    return  EditOperator.Replace;
                case "ReplaceIgnoreCase" :
                    return EditOperator.ReplaceIgnoreCase;
                case "ExactWordMatchAndReplace":
                    return EditOperator.ExactWordMatchAndReplace;
                case "ExactWordMatchAndReplaceIgnoreCase":
                    return EditOperator.ExactWordMatchAndReplaceIgnoreCase;
                case "InsertAfter":
                    return EditOperator.InsertAfter;
                case "InsertBefore":
                    return EditOperator.InsertBefore;
                case "Trim":
                    return EditOperator.Trim;
                case "TrimStart":
                    return EditOperator.TrimStart;
                case "TrimEnd":
                    return EditOperator.TrimEnd;
                case "Remove":
                    return EditOperator.Remove;
                default:
                    throw new Exception("Operator not found:" + ope);
            }
        }
    }
}
