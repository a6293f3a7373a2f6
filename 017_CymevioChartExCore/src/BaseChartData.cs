/*
 * Base for the chart model classes: a Name that defaults to empty and a PropertyChanged event that
 * derived classes raise through OnPropertyChanged.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms.DataVisualization.Charting;
using System.Xml.Serialization;


namespace Cymevio.ChartEx.Core {
	[Serializable()]
	public class BaseChartData : INotifyPropertyChanged {
		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(string propertyName) {
			// Read into a local so that a handler removed after the null check is not invoked as
			// null.
			PropertyChangedEventHandler handler = PropertyChanged;
			if ( handler != null ) {
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}

            

		#region Properties

		private string name = string.Empty;
		public string Name { get { return name; } set { name = value; } }



        #endregion
	}
}
