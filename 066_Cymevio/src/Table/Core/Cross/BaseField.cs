/*
 * Gives pivot fields a name and a display caption, each raising a change notification through the
 * inherited NotifyPropertyChanged.
 */
using System;
using Cymevio.Common.Style;

namespace Cymevio.Table.Core.Cross
{
	public abstract class BaseField : BaseStyle
	{
		

		public virtual string FieldName{
			get{
				return _fieldName; 
			}
			set{
				_fieldName = value;
                // The caption copies the name only while it is empty: setting FieldName to Amount
                // fills an empty DisplayText, but an existing caption stays.
                if (String.IsNullOrEmpty(this.DisplayText)) {
                    DisplayText = value;
                }
				NotifyPropertyChanged("FieldName");
			}
		}
		
		public string DisplayText{
			get{return _DisplayName;}
			set{ _DisplayName = value;
				NotifyPropertyChanged("DisplayText");
			}
		}
		
		private string _fieldName = string.Empty;
		private string _DisplayName = string.Empty;
		

		protected BaseField ()
		{
		}
	}
}
