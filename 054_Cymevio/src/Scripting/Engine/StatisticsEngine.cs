/*
 * Computes descriptive statistics over lists of doubles, either for one list or for each key of a
 * dictionary of named lists, and formats the results as text. The dictionary overload of Compute
 * runs the single-list Compute on each key, and ToString calls it and writes one tab-separated
 * line per statistic. The single-list Compute fills a fixed set of named values, using the median,
 * sample variance and standard deviation extensions below. The remaining extensions (modes, range,
 * covariance, population variance) stand alone.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Cymevio.Scripting.Engine
{
    public static class StatisticsEngine
    {
        /// <summary>
        /// Builds a new outer dictionary with the same keys. A key whose list is empty maps to an
        /// empty inner dictionary rather than causing an error.
        /// </summary>
        public static Dictionary<string, Dictionary<string, double>> Compute(Dictionary<string, List<double>> dataList, StatisticsType staType)
        {
            Dictionary<string, Dictionary<string, double>> result = new Dictionary<string, Dictionary<string, double>>();
            foreach (string key in dataList.Keys)
                result.Add(key, Compute(dataList[key]));

            return result;
        }

        public static string ToString(Dictionary<string, List<double>> dataList, StatisticsType staType)
        {
            Dictionary<string, Dictionary<string, double>> statisticsObjects = Compute(dataList,
                StatisticsType.All);
            StringBuilder resultBuilder = new StringBuilder();
            // Each line holds only the statistic name and its value. A non-empty list contributes
            // eight lines and an empty one none, and the blocks follow dictionary enumeration
            // order.
            foreach (string key in statisticsObjects.Keys)
            {
                Dictionary<string, double> current = statisticsObjects[key];
                foreach (string s in current.Keys)
                    resultBuilder.Append(s + ":\t" + current[s].ToString() + System.Environment.NewLine);
            }
            return resultBuilder.ToString();
        }
        public static Dictionary<string, double> Compute(List<double> dataList)
        {
            Dictionary<string, double> result = new Dictionary<string, double>();
            // The early return matters because Min, Max and Average throw on an empty sequence,
            // and Median would index position -1.
            if (dataList.Count == 0)
                return result;

            result.Add("Count", dataList.Count());
            result.Add("Mininum", dataList.Min());
            result.Add("Maximum", dataList.Max());
            result.Add("Sum", dataList.Sum());
            result.Add("Average", dataList.Average());
            result.Add("Median", dataList.Median());
            result.Add("Variance", dataList.Variance());
            result.Add("Standard Deviation", dataList.StandardDeviation());
            return result;
        }

        public static double Sum(this IEnumerable<double> list)
        {
            return list.Sum(d => d);
        }

        public static double Max(this IEnumerable<double> list)
        {
            return list.Max(d => d);
        }

        public static double Min(this IEnumerable<double> list)
        {
            return list.Min(d => d);
        }

        public static double Average(this IEnumerable<double> list)
        {
            return list.Average(d => d);
        }

        /// <summary>
        /// Sorts a copy ascending, so the source order is left untouched.
        /// </summary>
        public static double Median(this IEnumerable<double> list)
        {
            List<double> num = (from numbers in list
                                orderby numbers
                                select numbers).ToList();

            int listCount = num.Count;
            double result;
            if (listCount % 2 == 0)
            {
                // count is even, need to get the middle two elements, add them together, then divide by 2
                int middleElement1 = listCount / 2;
                // For an even count of 4, middleElement1 is 2, so the elements at indices 1 and 2
                // are added and the sum is halved.
                double middleElement2 = num.ElementAt(middleElement1 - 1) + num.ElementAt(middleElement1);
                result = (middleElement2) / 2;
            }
            else
            {
                // count is odd, simply get the middle element.
                double middleElement1 = (listCount / 2d);
                // For an odd count of 5, 5/2d is 2.5, which rounds away from zero to 3, so index 2
                // is taken. A count of 1 gives 0.5, which rounds to 1 and selects index 0.
                middleElement1 = System.Math.Round(middleElement1, System.MidpointRounding.AwayFromZero);
                result = num.ElementAt((int)(middleElement1 - 1));
            }
            return result;
        }

        public static IEnumerable<double> Modes(this IEnumerable<double> list)
        {
            var numberGroup = (from values in list
                               group values by values into valueCluster
                               select new
                               {
                                   Value = valueCluster.Key,
                                   Occurrence = valueCluster.Count()
                               }).ToList();

            // Max throws on an empty input, since there are then no groups.
            var maxOccurrence = numberGroup.Max(g => g.Occurrence);
            // Returns every value tied for the highest count. When no value repeats, the
            // maxOccurrence > 1 test makes the result empty.
            return numberGroup.Where(x => x.Occurrence == maxOccurrence && maxOccurrence > 1)
                .Select(x => x.Value);
        }

        public static double Range(this IEnumerable<double> source)
        {
            return source.Max() - source.Min();
        }

        /// <summary>
        /// Computes population covariance, dividing by count rather than count - 1. Values are
        /// paired by index up to the length of source, and each ElementAt call may walk the
        /// sequence from its start.
        /// </summary>
        public static double Covariance(this IEnumerable<double> source, IEnumerable<double> other)
        {
            int count = source.Count();
            double avg1 = source.Average();
            double avg2 = other.Average();
            double sum = 0;
            for (int i = 0; i < count; i++)
            {
                sum += (source.ElementAt(i) - avg1) * (other.ElementAt(i) - avg2);
            }

            return sum / count;
        }

        public static double Variance(this IEnumerable<double> source)
        {
            int n = 0;
            double mean = 0;
            double M2 = 0;

            foreach (double x in source)
            {
                n++;
                // Uses a running mean and sum of squared deviations, updated one value at a time
                // in a single pass. For [2, 4], the first step gives mean 2 and M2 0, and the
                // second gives mean 3 and M2 2.
                double delta = x - mean;
                mean += delta / n;
                M2 += delta * (x - mean);
            }
            // Sample variance, with the divisor n - 1, so [2, 4] gives 2. A single value gives
            // 0/0, which is NaN.
            return M2 / (n - 1);
        }

        public static double StandardDeviation(this IEnumerable<double> source)
        {
            return System.Math.Sqrt(source.Variance());
        }

        public static double StandardDeviationP(this IEnumerable<double> source)
        {
            return System.Math.Sqrt(source.VarianceP());
        }

        /// <summary>
        /// Walks the sorted values, counting runs of equal items and keeping the value of the
        /// longest run. It returns null when the input is empty or no value repeats.
        /// </summary>
        public static T? Mode<T>(this IEnumerable<T> source)
            where T : struct
        {
            var ordered = from number in source
                          orderby number
                          select number;

            var count = 0;
            var maxCount = 0;

            var value = default(T);
            var mostOccured = default(T?);

            foreach (var item in ordered)
            {
                // Starting value at default(T) is harmless: a leading default item simply raises
                // count from 0 to 1.
                if (!value.Equals(item))
                {
                    value = item;
                    count = 1;
                }
                else
                    count++;

                // Strict greater-than keeps the first, smallest value when runs tie.
                if (count > maxCount)
                {
                    maxCount = count;
                    mostOccured = value;
                }
            }

            if (maxCount > 1)
                return mostOccured;

            return null;
        }

        public static double VarianceP(this IEnumerable<double> source)
        {
            if (source == null)
            {
                throw new System.ArgumentNullException("source");
            }

            if (!source.Any())
            {
                throw new System.InvalidOperationException("source sequence contains no elements");
            }

            int n = 0;
            double mean = 0;
            double M2 = 0;

            foreach (double x in source)
            {
                n++;
                double delta = x - mean;
                mean += delta / n;
                M2 += delta * (x - mean);
            }
            // Population variance divides by n, so [2, 4] gives 1 where the sample Variance gives
            // 2.
            return M2 / (n);
        }
    }
}
