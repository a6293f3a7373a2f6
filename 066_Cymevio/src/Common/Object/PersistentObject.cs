using System;
using System.ComponentModel;

namespace Cymevio.Common.Object
{
    /// <summary>
    /// Base of the objects stored as XML (table definitions, fields, dashboard parts): a name and
    /// change notification for the designers bound to them.
    /// </summary>
    [Serializable]
    public class PersistentObject : INotifyPropertyChanged
    {
        private string _Name = string.Empty;

        public string Name
        {
            get { return _Name; }
            set
            {
                _Name = value;
                OnPropertyChanged("Name");
            }
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void NotifyPropertyChanged(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }
    }
}
