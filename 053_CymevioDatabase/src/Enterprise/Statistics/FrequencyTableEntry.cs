using System;

namespace Cymevio.Database.Enterprise.Statistics
{
    /// <summary>
    /// One row of a frequency table: a value with its count, its share of the total, and that share
    /// as a percentage.
    /// </summary>
    public struct FrequencyTableEntry<T> where T : IComparable<T>
    {
        public T Value;
        public int AbsoluteFreq; //number of times this value was observed. The frequency or absolute frequency
        public double RelativeFreq; // AbsoluteFreq/TotalFreq, proportion of the number of times this value is observed. The relative frequency.
        /// <summary>
        /// For example, a value seen 5 times out of 20 has RelativeFreq 0.25 and Percentage 25.
        /// </summary>
        public double Percentage;   // count*100 percentage of the number of times this value is observed. the percentage.


        public FrequencyTableEntry(T val, int absFreq, double relFreq, double percentage)
        {
            Value = val;
            AbsoluteFreq = absFreq;
            RelativeFreq = relFreq;
            Percentage = percentage;
        }
    }
}
