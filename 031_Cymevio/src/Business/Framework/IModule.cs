namespace Cymevio.Business.Framework
{
    /// <summary>
    /// MEF contract of the plug-in modules: ModuleManager imports every [Export(typeof(IModule))].
    /// </summary>
    public interface IModule
    {
    }
}
