namespace Cymevio.Business.Framework
{
    /// <summary>
    /// Marks a module that lists its own items (database objects) instead of project files.
    /// </summary>
    public interface IModuleItemProvider
    {
    }
}
