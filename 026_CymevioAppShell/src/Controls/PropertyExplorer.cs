/*
 * Shows any object in a property grid, with an optional preview image above it. The overload that
 * takes an image makes the preview area visible, and the one without an image collapses it.
 */
using System;

using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Forms;
using System.Windows.Media;

using WinForms = System.Windows.Forms;

using Cymevio.Base;
using Cymevio.Base.Controls.Wpf;
using Cymevio.Database.Provider;
using Cymevio.Common.Framework.Controls;
using Cymevio.Scripting.Controls;
using Cymevio.Common.Utility;


namespace Cymevio.App.Shell.Controls
{
    /// <summary>
    /// Interaction logic for PropertyExplorer.xaml
    /// </summary>
    public partial class PropertyExplorer : System.Windows.Controls.UserControl
    {
        public PropertyExplorer()
        {
            InitializeComponent();
        }

	
		public void ShowProperties(System.Drawing.Image previewImg, Object obj)
		{
			_previewGrid.Visibility = System.Windows.Visibility.Visible;
			// Converts the System.Drawing image into a WPF image source so the WPF Image element
			// can display it.
			this.previewImg.Source = ImageUtil.CreateImageSource(previewImg);
			_propertyGrid.SelectedObject = obj;
		}

		public void ShowProperties(Object obj)
		{
			// Any image set by an earlier call stays assigned and is only hidden.
			_previewGrid.Visibility = System.Windows.Visibility.Collapsed;
			_propertyGrid.SelectedObject = obj;
		}
	}
}
