/*
 * Holds one gallery entry's group name and text, raising a change notification through the base
 * ViewModel's OnPropertyChanged whenever either value actually changes.
 */
namespace Cymevio.App.Shell.ViewModels
{
    public class GalleryItemViewModel : ViewModel
    {
        public GalleryItemViewModel(string group, string text)
        {
            Group = group;
            Text = text;
        }

        string text;
        public string Text
        {
            get
            {
                return this.text;
            }
            set
            {
                // Equal values return early so bindings are not refreshed for nothing; string
                // equality compares content, so an equal but separate string instance also skips
                // the notification.
                if (value == this.text)
                {
                    return;
                }
                this.text = value;
                OnPropertyChanged(nameof(Text));
            }
        }

        string group;
        public string Group
        {
            get
            {
                return this.group;
            }
            set
            {
                if (value == this.group)
                {
                    return;
                }
                this.group = value;
                OnPropertyChanged(nameof(Group));
            }
        }
    }
}
