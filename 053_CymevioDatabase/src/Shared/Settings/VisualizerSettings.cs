namespace Cymevio.Database.Shared.Settings
{
    using Cymevio.Database.Provider;

    /// <summary>
    /// This is the main setting for this tool, It will include other sub setting not listed in current file
    /// </summary>
    public class VisualizerSettings
    {
        public VisualizerSettings()
        {
            // Zero selects the first chart.
            LastUsedChart = 0;
        }

        public int LastUsedChart { get; set; }
    }
}
