/*
 * Holds the index of the last used chart, starting at zero.
 */
namespace Cymevio.Database.Enterprise.Settings
{
    public class VisualizerSettings
    {
        public VisualizerSettings()
        {
            LastUsedChart = 0;
        }

        public int LastUsedChart { get; set; }
    }
}
