using System;
using System.ComponentModel;

namespace Cymevio.Charting.Core
{
    /// <summary>
    /// Base of the chart settings stored in a chart file: a named, change-notifying object.
    /// </summary>
    [Serializable]
    public class BaseChartData : INotifyPropertyChanged
    {
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        private string name = string.Empty;

        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Name)));
            }
        }
    }
}
