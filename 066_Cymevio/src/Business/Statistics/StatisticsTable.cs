using System;
using System.Collections.Generic;
using System.Linq;

namespace Cymevio.Business.Statistics
{
    /// <summary>
    /// Frequency table of a sample with its descriptive statistics. The numeric statistics need
    /// numeric values; a statistic the sample is too small for is DBNull.
    /// </summary>
    public class StatisticsTable<T>
    {
        private readonly List<T> values;
        private readonly Dictionary<T, int> frequencies = new Dictionary<T, int>();

        public StatisticsTable(T[] values)
        {
            this.values = new List<T>(values);
            foreach (T value in values)
            {
                int count;
                frequencies.TryGetValue(value, out count);
                frequencies[value] = count + 1;
            }
        }

        /// <summary>
        /// The sample of a text: its words, or its characters of the kind the mode keeps.
        /// </summary>
        public StatisticsTable(string text, TextAnalyzeMode mode)
            : this(Split(text, mode).Cast<T>().ToArray())
        {
        }

        public object SampleSize => values.Count;
        public object Sum => values.Count == 0 ? DBNull.Value : (object)Numbers.Sum();
        public object Mean => values.Count == 0 ? DBNull.Value : (object)Numbers.Average();
        public object Minimum => values.Count == 0 ? DBNull.Value : (object)Numbers.Min();
        public object Maximum => values.Count == 0 ? DBNull.Value : (object)Numbers.Max();
        public object Range => values.Count == 0 ? DBNull.Value : (object)(Numbers.Max() - Numbers.Min());

        public object Median
        {
            get
            {
                if (values.Count == 0) return DBNull.Value;
                double[] sorted = Numbers.OrderBy(v => v).ToArray();
                int mid = sorted.Length / 2;
                return sorted.Length % 2 == 1 ? sorted[mid] : (sorted[mid - 1] + sorted[mid]) / 2;
            }
        }

        /// <summary>The most frequent value (the first one of the sample when several tie).</summary>
        public object Mode => values.Count == 0 ? DBNull.Value : (object)values.First(v => frequencies[v] == frequencies.Values.Max());
        public object HighestFrequency => values.Count == 0 ? DBNull.Value : (object)frequencies.Values.Max();
        public object SmallestFrequency => values.Count == 0 ? DBNull.Value : (object)frequencies.Values.Min();
        /// <summary>The least frequent value (the first one of the sample when several tie).</summary>
        public object ScarcestValue => values.Count == 0 ? DBNull.Value : (object)values.First(v => frequencies[v] == frequencies.Values.Min());

        public object VariancePop => values.Count == 0 ? DBNull.Value : (object)(SquaredDeviations / values.Count);
        public object VarianceSample => values.Count < 2 ? DBNull.Value : (object)(SquaredDeviations / (values.Count - 1));
        public object StandardDevPop => values.Count == 0 ? DBNull.Value : (object)Math.Sqrt(SquaredDeviations / values.Count);
        public object StandardDevSample => values.Count < 2 ? DBNull.Value : (object)Math.Sqrt(SquaredDeviations / (values.Count - 1));
        public object StandardError => values.Count < 2 ? DBNull.Value : (object)(Math.Sqrt(SquaredDeviations / (values.Count - 1)) / Math.Sqrt(values.Count));

        /// <summary>Moment coefficient of skewness, m3 / m2^1.5.</summary>
        public object Skewness => values.Count < 2 ? DBNull.Value : (object)(Moment(3) / Math.Pow(Moment(2), 1.5));
        /// <summary>Moment coefficient of kurtosis, m4 / m2^2 (3 for a normal distribution).</summary>
        public object Kurtosis => values.Count < 2 ? DBNull.Value : (object)(Moment(4) / Math.Pow(Moment(2), 2));
        public object KurtosisExcess => values.Count < 2 ? DBNull.Value : (object)(Moment(4) / Math.Pow(Moment(2), 2) - 3);

        /// <summary>
        /// P-value of the Jarque-Bera test of normality: JB = n/6 (S^2 + (K-3)^2/4), chi-square
        /// with 2 degrees of freedom, so p = exp(-JB/2).
        /// </summary>
        public object P_Value
        {
            get
            {
                if (values.Count < 2) return DBNull.Value;
                double s = Moment(3) / Math.Pow(Moment(2), 1.5);
                double k = Moment(4) / Math.Pow(Moment(2), 2);
                double jb = values.Count / 6.0 * (s * s + (k - 3) * (k - 3) / 4);
                return Math.Exp(-jb / 2);
            }
        }

        private IEnumerable<double> Numbers => values.Select(v => Convert.ToDouble(v));

        private double SquaredDeviations
        {
            get
            {
                double mean = Numbers.Average();
                return Numbers.Sum(v => (v - mean) * (v - mean));
            }
        }

        private double Moment(int order)
        {
            double mean = Numbers.Average();
            return Numbers.Sum(v => Math.Pow(v - mean, order)) / values.Count;
        }

        private static IEnumerable<string> Split(string text, TextAnalyzeMode mode)
        {
            if (mode == TextAnalyzeMode.Words)
                return text.Split(new[] { ' ', '\t', '\r', '\n', ',', '.', ';', ':', '!', '?' }, StringSplitOptions.RemoveEmptyEntries);
            Func<char, bool> keep;
            switch (mode)
            {
                case TextAnalyzeMode.NoNumerals: keep = c => !char.IsDigit(c); break;
                case TextAnalyzeMode.NoSpecialCharacters: keep = char.IsLetterOrDigit; break;
                case TextAnalyzeMode.LettersOnly: keep = char.IsLetter; break;
                case TextAnalyzeMode.NumeralsOnly: keep = char.IsDigit; break;
                case TextAnalyzeMode.SpecialCharactersOnly: keep = c => !char.IsLetterOrDigit(c); break;
                default: keep = c => true; break;
            }
            return text.Where(keep).Select(c => c.ToString());
        }
    }
}
