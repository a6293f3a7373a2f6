/*
 * Exposes a bindable list of font names that starts out empty, so readers get a collection before
 * anything is assigned.
 */
using System.Collections.ObjectModel;

namespace Cymevio.App.Shell.ViewModels
{
    public class FontsViewModel : ViewModel
    {
        public ObservableCollection<string> FontsData
        {
            get { return _FontsData; }
            set
            {
                this._FontsData = value;
            }
        }

        ObservableCollection<string> _FontsData = new ObservableCollection<string>();
    }
}
