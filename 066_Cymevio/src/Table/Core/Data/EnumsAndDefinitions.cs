/*
 * Holds enumerations for table display options, save sources and the available statistic methods.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Cymevio.Common.Data;
using Cymevio.Database.Query;

namespace Cymevio.Table.Core.Data
{
    /// <summary>
    /// Only the first two members carry a Description text; the others have none.
    /// </summary>
    public enum BorderTickness
    {
        [Description("No Border")]
        None0,
        [Description("Border 1px")]
        A1,
        B2,
        C3,
        D4,
        E5,
        F6,
        G7,
        H8,
        I9,
        J10,
        K11,
        L12,
        M13,
        N14
    }

    /// <summary>
    /// Lists comparison kinds for data conditions.
    /// </summary>
    public enum DataConditon
    {
        Equal,
        NotEqual,
        Greater,
        GreaterOrEqual,
        Smaller,
        SmallerOrEqual,
        Beetwen
    }

    /// <summary>
    /// Same members as GridLines in Cymevio.Statistics.Data, yet a separate type.
    /// </summary>
    public enum GridLines
    {
        None,
        Horizontal,
        Vertical,
        Both
    }

    public enum TableCssStyle
    {
        Blue,
        PaleBlue,
        MinimalBlack,
        Brown,
        Green,
        LightGreen,
        RedWhiteBorder,
        Gray,
        PastelGreen
    }
}
namespace Cymevio.Table.Core
{
    public enum ItemSaveEventSource
    {
        Save,
        SaveAs,
        Underfined
    }
}
namespace Cymevio.Statistics.Logic
{
    /// <summary>
    /// ComputeStatistics in StatisticsQuery creates one result row per member in this declared
    /// order, so reordering, adding or removing members changes the rows of every computed
    /// statistics table.
    /// </summary>
    public enum StatisticMethods
    {
        Count,
        Minimum,
        Maximum,
        Mode,
        Mean,
        Median,
        Sum,
        SampleVariance,
        PopulationVariance,
        StandardDeviationSample,
        StandardDeviationPopulation,
        StandardErrorOfTheMean,
        Range,
        Skewness,
        Kurtosis,
        KurtosisExcess,
        HighestFrequency,
        SmallestFrequency,
        ScarcestValue,
        P_Value
    }
}
