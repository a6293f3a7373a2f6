/*
 * Lets a toolbox entry start a drag-and-drop copy. Mouse-down records a start point, and a move
 * with the left button held saves Content as XAML into a DragObject with a new ChartDComponent. If
 * the parent is a WrapPanel, the object also gets a desired size 1.3 times the panel's item size.
 */
using ICSharpCode.XamlDesigner;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Cymevio.Dashboard.Core.Data;

namespace ICSharpCode.XamlDesigner
{
	public class ToolboxItem : ContentControl
	{
		static ToolboxItem()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(ToolboxItem),
				new FrameworkPropertyMetadata(typeof(ToolboxItem)));
		}

		protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
		{
			base.OnPreviewMouseDown(e);
			dragStartPoint = e.GetPosition(this);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			// Moving without the left button clears the start point, so only a press followed by a
			// move starts a drag, with no minimum distance.
			if (e.LeftButton != MouseButtonState.Pressed)
				dragStartPoint = null;
			if (dragStartPoint != null)
			{
				var xaml = System.Windows.Markup.XamlWriter.Save(Content);
				var obj = new DragObject();
				obj.Xaml = xaml;
				obj.Component = new ChartDComponent();
				var panel = VisualTreeHelper.GetParent(this) as System.Windows.Controls.WrapPanel;
				if (panel != null)
				{
					double factor = 1.3;
					// An ItemWidth of 100 and an ItemHeight of 40 give a desired size of 130 by
					// 52. Outside a WrapPanel, DesiredSize stays null.
					obj.DesiredSize = new Size(panel.ItemWidth * factor, panel.ItemHeight * factor);
				}
				DragDrop.DoDragDrop(this, obj, DragDropEffects.Copy);

				e.Handled = true;
			}
		}

		Point? dragStartPoint;

	}

	public class DragObject
	{
		public string Xaml { get; set; }
		public System.Windows.Controls.UserControl Ctrl { get; set; }
		public BaseDComponent Component { get; set; }
		public Size? DesiredSize { get; set; }
	}
}
