namespace Cymevio.App.Shell.ViewModels.IssueRepros
{
    /// <summary>
    /// View model of the theme-from-thread sample page; it has no state of its own.
    /// </summary>
    public class ThemeManagerFromThread : ViewModel
    {
    }
}
