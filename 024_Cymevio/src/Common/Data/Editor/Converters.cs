/*
 * Value converters for WPF bindings that show BSON values in an editor tree, plus helpers that
 * measure how deeply a tree control is nested. Convert turns a BsonValue or a width into what the
 * view shows, and ConvertBack wraps edited input in a new BSON value. Both width converters read a
 * static CurrentDepth that MongoTreeView resets when it binds and updates when an item expands, so
 * every binding shares one depth.
 */
using System;
using System.ComponentModel;
using System.Windows;

using System.Globalization;

using MongoDB.Bson;
using MongoDB.Bson.IO;

using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Data;
using Cymevio.Common;

namespace Cymevio.Common.Data.Editor
{
    public class TimestampConverter : IValueConverter
    {
        public TimestampConverter()
            : base()
        {
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Casts without a check, so a value that is not a BsonTimestamp throws
            // InvalidCastException; only the Timestamp part is shown, not the increment.
            BsonTimestamp bt = (BsonTimestamp)value;
            return bt.Timestamp;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The edited number becomes the Timestamp part with an increment of 0, so a round trip
            // through the editor does not keep the old increment.
            return new BsonTimestamp(System.Convert.ToInt32(value, culture), 0);
        }

    }

    /// <summary>
    /// Used by the TreeItem style
    /// </summary>
    public class WidthConverter : IValueConverter
    {
        /// <summary>
        /// Static, so it is shared by every WidthConverter instance and every binding that uses
        /// one.
        /// </summary>
        public static int CurrentDepth = 1;
        public WidthConverter()
            : base()
        {
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double actualWidth = (double)value;
            // Leaves room for a fixed 420 plus 25 per depth level; e.g. width 1000 at depth 2
            // gives 1000 - (420 + 50) = 530.
            return actualWidth - (420 + CurrentDepth * 25);
        }

        /// <summary>
        /// Starts at 1 and adds one for each TreeView found above the given one in the visual tree;
        /// a TreeView inside one other TreeView returns 2.
        /// </summary>
        public int GetDepth(TreeView item)
        {
            FrameworkElement fe = item;
            DependencyObject parent = VisualTreeHelper.GetParent(item);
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

    public static class TreeViewExtensions
    {
        /// <summary>
        /// Recursive: each step moves to the nearest enclosing TreeViewItem, so an item directly
        /// under the TreeView returns 0 and its child returns 1.
        /// </summary>
        public static int GetDepth(this TreeViewItem item)
        {
            TreeViewItem parent;
            while ((parent = GetParent(item)) != null)
            {
                return GetDepth(parent) + 1;
            }
            return 0;
        }
        private static TreeViewItem GetParent(TreeViewItem item)
        {
            DependencyObject parent = VisualTreeHelper.GetParent(item);
            // Skips visual elements that are neither; stopping at a TreeView makes the as-cast
            // below yield null, which ends the depth recursion.
            while (!(parent is TreeViewItem || parent is TreeView))
            {
                parent = VisualTreeHelper.GetParent(parent);
            }
            return parent as TreeViewItem;
        }

        /// <summary>
        /// Same recursion over nested TreeViews: the outermost one returns 0, and one nested inside
        /// it returns 1.
        /// </summary>
        public static int GetDepth(this TreeView item)
        {
            TreeView parent;
            while ((parent = GetParent(item)) != null)
            {
                return GetDepth(parent) + 1;
            }
            return 0;
        }
        private static TreeView GetParent(TreeView item)
        {
            DependencyObject parent = VisualTreeHelper.GetParent(item);
            // Checking for null on each step lets the walk stop at the visual root when no
            // enclosing TreeView exists.
            if (parent == null) return null;
            while (!(parent is TreeView))
            {
                parent = VisualTreeHelper.GetParent(parent);
                if (parent == null) return null;
            }
            return parent as TreeView;
        }
    }

    public class StringConverter : IValueConverter
    {
        public StringConverter()
            : base()
        {
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            BsonValue bsnV = (BsonValue)value;
            // AsString throws for a BsonValue that is not a string.
            return bsnV.AsString;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return BsonString.Create(value);
        }

    }

    /// <summary>
    /// Used by the TreeItem template
    /// </summary>
    public class VisibilityConverter : IValueConverter
    {
        public VisibilityConverter()
            : base()
        {
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            BsonValue bsonV = (BsonValue)value;
            // Only a BsonDocument value gives Visible; every other type, arrays included, gives
            // Collapsed.
            if (bsonV.BsonType == BsonType.Document)
            {
                return Visibility.Visible;
            }
            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return BsonDouble.Create(value);
        }
    }

}
