/*
 * A toggle button with a bindable Value of any type. Its static constructor sets the default style
 * key to EnumButton, so a theme style keyed on that type is applied.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace ICSharpCode.XamlDesigner
{
	public class EnumButton : ToggleButton
	{
		public static readonly DependencyProperty ValueProperty =
			DependencyProperty.Register("Value", typeof(object), typeof(EnumButton));

		public object Value
		{
			get { return GetValue(ValueProperty); }
			set { SetValue(ValueProperty, value); }
		}

		static EnumButton()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(EnumButton),
				new FrameworkPropertyMetadata(typeof(EnumButton)));
		}
	}
}
