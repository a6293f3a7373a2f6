namespace Cymevio.Business.Framework
{
    /// <summary>
    /// A command as the modules run it on an item (BaseAppCommand implements it).
    /// </summary>
    public interface BasKomutan
    {
        bool OnClick(object sender, object obj);
    }
}
