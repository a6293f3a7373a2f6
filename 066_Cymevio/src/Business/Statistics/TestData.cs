/*
 * Holds three sample statistics tables, built in the static constructor: one over doubles, one
 * over integers, and one over a sentence analysed by words.
 */
namespace Cymevio.Business.Statistics
{
    public static class TestData
    {
        public static StatisticsTable<double> frequencyTable2 { get; set; }
        public static StatisticsTable<int> frequencyTable3 { get; set; }
        public static StatisticsTable<string> frequencyTable4 { get; set; }

        /// <summary>
        /// The static constructor runs before any other access to these properties, so the null
        /// checks always pass here and each table is built once. The public setters can replace the
        /// tables later.
        /// </summary>
        static TestData()
        {
            if (frequencyTable2 == null)
            {
                // Values run from 5 to 95 in steps of ten, with most of them repeated, which gives
                // a grouped sample with uneven frequencies.
                frequencyTable2 = new StatisticsTable<double>(new double[] { 5, 15, 15, 15, 25, 25, 25, 25, 25, 25, 25, 25, 35, 35, 35, 35, 35, 35, 35, 35, 35, 35, 35, 35, 35, 35, 35, 35, 35, 35, 45, 45, 45, 45, 45, 45, 45, 45, 45, 45, 45, 45, 45, 45, 45, 45, 45, 45, 45, 45, 45, 45, 45, 45, 55, 55, 55, 55, 55, 55, 55, 55, 55, 55, 55, 55, 55, 55, 55, 55, 55, 55, 55, 55, 55, 55, 65, 65, 65, 65, 65, 65, 65, 65, 65, 65, 65, 65, 65, 65, 65, 75, 75, 75, 75, 75, 75, 75, 75, 95 });

            }
            if (frequencyTable3 == null)
            {
                // Twenty 1s followed by ten 2s, a two-value sample with a 2:1 frequency ratio.
                frequencyTable3 = new StatisticsTable<int>(new int[] { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2 });
            }
            if (frequencyTable4 == null)
            {
                // The text is passed with TextAnalyzeMode.Words rather than as numbers.
                frequencyTable4 = new StatisticsTable<string>(@"AAA NON NOBIS DOMINE, NON NOBIS, SED NOMINI TUO DA GLORIAM", TextAnalyzeMode.Words);
            }
        }
    }
}
