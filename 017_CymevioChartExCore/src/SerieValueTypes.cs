namespace Cymevio.ChartEx.Core {
    /// <summary>
    /// Value types of a serie, numbered as ChartValueType: callers pass (int)serie.XValueType.
    /// </summary>
    public enum SerieValueTypes {
        Auto = 0,
        Double = 1,
        Single = 2,
        Int = 3,
        Int64 = 4,
        String = 7,
        DateTime = 8,
        YearMonth = 9,
        Time = 10,
        DateAndTime = 11
    }
}
