/*
 * Holds the name, title, tag, image and the enabled, expanded and selected flags of a shell entry.
 * Each setter stores the value and then raises PropertyChanged with the property's name. Unlike
 * the tree node type, expansion here only records the flag and notifies; it loads nothing and does
 * not touch any parent.
 */
using System.ComponentModel;
using System.Windows.Media;

namespace Cymevio.App.Shell.ViewModels
{
    /// <summary>
    /// Base of the shell's view models: a named, titled entry with an image and the state the
    /// explorers bind to; every change is notified.
    /// </summary>
    public class ViewModel : INotifyPropertyChanged
    {
        private string name = string.Empty;
        private string title = string.Empty;
        private object tag;
        private ImageSource source;
        private bool isEnabled = true;
        private bool isExpanded;
        private bool isSelected;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Name
        {
            get { return name; }
            // Setters do not compare with the old value, so assigning the same value still raises
            // a notification.
            set { name = value; OnPropertyChanged("Name"); }
        }

        public string Title
        {
            get { return title; }
            set { title = value; OnPropertyChanged("Title"); }
        }

        public object Tag
        {
            get { return tag; }
            set { tag = value; OnPropertyChanged("Tag"); }
        }

        public ImageSource Source
        {
            get { return source; }
            set { source = value; OnPropertyChanged("Source"); }
        }

        public bool IsEnabled
        {
            get { return isEnabled; }
            set { isEnabled = value; OnPropertyChanged("IsEnabled"); }
        }

        public bool IsExpanded
        {
            get { return isExpanded; }
            set { isExpanded = value; OnPropertyChanged("IsExpanded"); }
        }

        public bool IsSelected
        {
            get { return isSelected; }
            set { isSelected = value; OnPropertyChanged("IsSelected"); }
        }

        public void OnPropertyChanged(string propertyName)
        {
            // The handler is read into a local once, so an unsubscribe between the check and the
            // call cannot cause a null invocation.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
