/*
 * Width converter for tree items that subtracts 20 per depth level from the bound width, reading
 * the depth from a static field that every instance shares and that the tree view resets on rebind
 * and updates on expand.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Globalization;
using MongoDB.Bson;

namespace Cymevio.Common.Data.Editor
{
	/// <summary>
	/// Used by the TreeItem style
	/// </summary>
	public class TreeItemWidthConverter : IValueConverter
	{
		public static int CurrentDepth = 1;

		public TreeItemWidthConverter()
			: base()
		{
		}

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			double actualWidth = (double)value;
			// E.g. width 600 at depth 3 gives 600 - 60 = 540.
			return actualWidth - (CurrentDepth * 20);
		}

		public int GetDepth(TreeView item)
		{
			FrameworkElement fe = item;
			DependencyObject parent = VisualTreeHelper.GetParent(item);
			// Counts from 1 and adds one for each TreeView above the given one.
			int depth = 1;
			while (parent != null)
			{
				TreeView ti = parent as TreeView;
				if (ti != null)
					depth++; // if we found another parent level increment
				// because we found one. 
				parent = VisualTreeHelper.GetParent(parent);
			}
			return depth;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return BsonDouble.Create(value);
		}
	}
}
