/*
 * Exposes one ThemeManagerFromThread instance, created in the constructor, for views to bind to.
 */
namespace Cymevio.App.Shell.ViewModels
{
    public class IssueReprosViewModel
    {
        public IssueReprosViewModel()
        {
            ThemeManagerFromThread = new IssueRepros.ThemeManagerFromThread();
        }

        public IssueRepros.ThemeManagerFromThread ThemeManagerFromThread { get; set; }
    }
}
