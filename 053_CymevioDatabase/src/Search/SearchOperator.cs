/*
 * Search operators grouped into numeric bands: text from 0 to 13, numeric from 500, date-time from
 * 1000, time from 1500, aggregates from 2500, and None at 10000.
 */
using System;

namespace Cymevio.Database.Search
{
    [Serializable]
    public enum SearchOperator
    {
        DBNULL = 0,
        Equals = 1,
        NotEquals,
        EqualsIgnoreCase,
        EqualsMatchCase,
        Contains,
        EndsWith,
        StartsWith,
        IndexOfAny,
        RegExpression,
        FuzzySearch,
        Wildcard,
        Empty,
        ContainsIgnoreCase,
        NumericEquals = 500,
        NumericNotEquals,
        NumericBigger,
        NumericSmaller,
        NumericEqualsOrBigger,
        NumericEqualsOrSmaller,
        DateTimeEquals = 1000,
        DateTimeNotEquals,
        DateTimeEarlier,
        DateTimeLater,
        TimeEquals = 1500,
        TimeNotEquals,
        TimeEarlier,
        TimeLater,
        /// <summary>
        /// Aggregates are not declared in value order: SUM to AVG take 2501 to 2504, Median is
        /// 2506, ContaisCount is 2507, and no member holds 2505.
        /// </summary>
        Count = 2500,
        ContaisCount = 2507,
        SUM = 2501,
        MAX,
        MIN,
        AVG,
        Median = 2506,
        None = 10000 //None is always '10000'
    }
}
