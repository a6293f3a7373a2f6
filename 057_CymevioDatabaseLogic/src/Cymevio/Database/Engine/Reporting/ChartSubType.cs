/*
 * Chart subtypes. Each member's StringValue text is what Chart writes into the Subtype element,
 * and Plain is the default from the shorter constructor.
 */
namespace Cymevio.Database.Engine.Reporting
{
    public enum ChartSubType
    {
        [StringValue("Plain")]
        Plain,
        [StringValue("Stacked")]
        Stacked,
        [StringValue("PercentStacked")]
        PercentStacked,
        [StringValue("Smooth")]
        Smooth,
        [StringValue("Exploded")]
        Exploded,
        [StringValue("Line")]
        Line,
        [StringValue("SmoothLine")]
        SmoothLine,
    }
}
