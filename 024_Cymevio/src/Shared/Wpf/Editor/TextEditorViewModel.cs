using System.ComponentModel;

namespace Cymevio.Shared.Wpf.Editor
{
    /// <summary>
    /// State of a script editor the hosting work control follows: IsDirty turns true on an edit and
    /// back to false when the work control saves.
    /// </summary>
    public class TextEditorViewModel : INotifyPropertyChanged
    {
        private bool isDirty;

        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsDirty
        {
            get { return isDirty; }
            set
            {
                if (isDirty == value)
                    return;
                isDirty = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsDirty)));
            }
        }
    }
}
