namespace Cymevio.Business.Statistics
{
    /// <summary>
    /// A CumulativeFrequencyTableEntry
    /// </summary>
    public struct CumulativeFrequencyTableEntry<T>
    {
        /// <summary>
        /// The value.
        /// </summary>
        public T Value;
        /// <summary>
        /// The CumulativeRelativeFrequency.
        /// </summary>
        public double CumulativeRelativeFrequency;
        /// <summary>
        /// The CumulativeAbsoluteFrequency.
        /// </summary>
        public int CumulativeAbsoluteFrequency;

        /// <summary>
        /// Creates a new entry.
        /// </summary>
        public CumulativeFrequencyTableEntry(T value, double CumRelativeFrequency, int CumAbsoluteFrequency)
        {
            // Values are stored exactly as given; nothing checks that the relative frequency lies
            // between zero and one or that the counts never decrease.
            Value = value;
            CumulativeRelativeFrequency = CumRelativeFrequency;
            CumulativeAbsoluteFrequency = CumAbsoluteFrequency;
        }
    }

}
