namespace Cymevio.Business.Reporting.Module
{
    /// <summary>
    /// The suite's GUI style by name (the Office 2013 look); ReportConfig.SetGuiStyle matches it to the
    /// report engine's styles.
    /// </summary>
    public static class GuiStyle
    {
        public static new string ToString()
        {
            return "Office2013";
        }
    }
}
