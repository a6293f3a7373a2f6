namespace Cymevio.Business.Web.Controls
{
    /// <summary>
    /// Identifies which save command started a save of a designed page.
    /// </summary>
    public enum ChartSaveEventSource
    {
        Save,
        SaveAs,
        Underfined
    }
}
