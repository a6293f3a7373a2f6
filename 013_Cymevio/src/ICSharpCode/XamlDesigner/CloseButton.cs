/*
 * A CloseButton is a BitmapButton with no added behavior.
 */
using System.Windows;


namespace ICSharpCode.XamlDesigner
{
	class CloseButton : BitmapButton
	{
		public CloseButton()
		{
		}
	}
}
