using System;
using System.ComponentModel;


namespace Cymevio.Dashboard.Core.Data
{
	// Recives the base properties of an item.
	[Serializable]
	public class BaseDComponent : CoreComponent
	{

		#region PUBLIC CONSTRUCTORS (1)

		/// <summary>
		/// Common base for widgets: content, border style, corner radius and border thickness.
		/// Defaults are Shadow3D, a radius of 3 and a thickness of 1.
		/// </summary>
		public BaseDComponent()
		{
		}

		#endregion PUBLIC CONSTRUCTORS

		#region PUBLIC PROPERTIES (4)

		//Gets or sets the content of the item
		[Category("Text")]
		[Browsable(true)]
		public string Content
		{
			get { return this._Content; }
			set
			{
				if (this._Content != value)
				{
					this._Content = value;
					OnPropertyChanged("Content");
				}
			}
		}

		// Gets or sets the border style of this item.
		[Category("Appearance")]
		public NBorderStyle Border
		{
			get { return this._Border; }
			set
			{
				if (this._Border != value)
				{
					this._Border = value;
					OnPropertyChanged("Border");
				}
			}
		}

		// Gets or sets the corener radius of the item.
		[Category("Appearance")]
		public double CornerRadius
		{
			get { return this._CornerRadius; }
			set
			{
				if (this._CornerRadius != value)
				{
					this._CornerRadius = value;
					OnPropertyChanged("CornerRadius");
				}
			}
		}
		[Category("Appearance")]
		public double BorderThickness
		{
			get { return this._BorderThickness; }
			set
			{
				if (this._BorderThickness != value)
				{
					this._BorderThickness = value;
					OnPropertyChanged("BorderThickness");
				}
			}
		}

		#endregion PUBLIC PROPERTIES
		private string _Content = "";
		private NBorderStyle _Border = NBorderStyle.Shadow3D;
		private double _CornerRadius = 3;
		private double _BorderThickness = 1;
	}
}
