namespace Cymevio.Database.Enterprise.Statistics
{
    /// <summary>
    /// One row of a cumulative table: the running count and running share for this value together
    /// with the values after it.
    /// </summary>
    public struct CumulativeFrequencyTableEntry<T> 
    {
        public T Value;
        public double CumulativeRelativeFrequency;// sum of relative frequencies for this value and for subsequent values. The cumulative relative frequency.
        /// <summary>
        /// For example, counts 3, 5 and 2 give this value a cumulative count of 3+5+2 = 10.
        /// </summary>
        public int CumulativeAbsoluteFrequency; //sum of frequencies (inAbsoluteFrequency column above) for this value and for subsequent values. The cumulative frequency.

        public CumulativeFrequencyTableEntry(T value, double CumRelativeFrequency, int CumAbsoluteFrequency)
        {
            Value = value;
            CumulativeRelativeFrequency = CumRelativeFrequency;
            CumulativeAbsoluteFrequency = CumAbsoluteFrequency;
        }
    }
}
