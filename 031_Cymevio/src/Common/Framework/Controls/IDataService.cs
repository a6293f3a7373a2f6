namespace Cymevio.Common.Framework.Controls
{
    /// <summary>
    /// Data side of the main service (IMainService) as the work controls see it.
    /// </summary>
    public interface IDataService
    {
    }
}
