namespace Cymevio.Framework.Services
{
    /// <summary>
    /// Report service the controls look up through IFrameworkServiceProvider.
    /// </summary>
    public interface IReportService
    {
    }
}
