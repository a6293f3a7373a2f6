/*
 * Dashboard item that holds a collection of parameter items, which starts empty; the constructor
 * presets the title. The collection is hidden from the property grid.
 */
using System;
using System.ComponentModel;
using Cymevio.Dashboard.Core.Data;
using Cymevio.Dashboard.Core.Parameters;

namespace Cymevio.Dashboard.Core.Data
{
	[Serializable]
	public class ParameterDComponent : BaseDComponent
	{
		private ParameterCollection items = new ParameterCollection();
		public ParameterDComponent()
		{
			Title = "Paramters1";
		}

		[Browsable(false)]
		public ParameterCollection Items
		{
			get { return items; }
			set { items = value; }
		}
	}
}
