namespace Cymevio.Common.Framework.Services
{
    /// <summary>
    /// Marks a service registered with the framework service provider.
    /// </summary>
    public interface IService
    {
    }
}
