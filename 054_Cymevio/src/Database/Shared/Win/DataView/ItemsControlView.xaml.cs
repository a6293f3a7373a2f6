/*
 * Lays out a set of values in a WPF grid of equal cells, showing each one in a viewer chosen from
 * its runtime type. Init works out a column and row count from the item count and the available
 * width and height, then adds that many definitions. PopulateData places one item per call into
 * the next free cell, left to right, wrapping to a new row after xCount columns. ClearItems resets
 * the cell cursor and all grid definitions; Init only adds definitions, so a reused view needs
 * ClearItems first. The services stored by InitControl, plus ims, are handed on to the nested
 * table, tree and web viewers.
 */
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Shared.Win.Visualizer;
using Cymevio.Database.Logic.Win.Controls;
using Cymevio.Database.Shared;
using Cymevio.Framework.Services;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Cymevio.Database.Shared.Win.DataView
{
    /// <summary>
    /// Interaction logic for ItemsControlView.xaml
    /// </summary>
    public partial class ItemsControlView : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Passed as is to every nested viewer; neither InitControl nor the constructor sets it.
        /// </summary>
        public IMessageService ims;
        public IFrameworkServiceProvider ifsp;
        public IMainService mainService;
        public IApplicationService appService;
        /// <summary>
        /// Brush for the line drawn under item titles in GetGrid.
        /// </summary>
        public SolidColorBrush SolidColorBrush3399ff;
        public int ItemMargin { get; set; } = 4;
        public System.Windows.Media.Color ItemBorderColor { get; set; } = System.Windows.Media.Colors.Transparent;

        /// <summary>
        /// Built once in the constructor from ItemBorderColor, so changing ItemBorderColor
        /// afterwards has no effect on borders unless this brush is replaced too.
        /// </summary>
        public SolidColorBrush ItemBorderBrush;

        /// <summary>
        /// Grid cell that the next PopulateData call fills; only ClearItems resets it.
        /// </summary>
        int RowCounter = 0;
        int ColumnCounter = 0;
                
        /// <summary>
        /// Column count (xCount) and row count (yCount) set by Init; PopulateData wraps to a new
        /// row when ColumnCounter reaches xCount.
        /// </summary>
        int xCount = 1;
        int yCount = 1;
                
        public ItemsControlView()
        {
            InitializeComponent();
            SolidColorBrush3399ff = new SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#3399ff"));
            ItemBorderBrush = new SolidColorBrush(ItemBorderColor);
        }

        /// <summary>
        /// Stores the services that PopulateData hands to the table and tree viewers; until this
        /// runs they receive null.
        /// </summary>
        public void InitControl(IApplicationService appService, IFrameworkServiceProvider ifsp, IMainService mainService)
        {
            this.appService = appService;
            this.ifsp = ifsp;
            this.mainService = mainService;
        }

        /// <summary>
        /// Sizes the grid for itemCount cells, spreading items across columns for wide areas and
        /// down rows for tall ones. A single item gets one cell with no margin.
        /// </summary>
        public void Init(int itemCount, int compW, int compH)
        {
            if (itemCount == 1)
            {
                ItemMargin = 0;
            }

            xCount = 1;
            yCount = 1;

            if (itemCount == 1)
            {
                mainGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());                
                mainGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                return;
            }

            yCount = yCount == 0 ? 1 : yCount;                        
            
            while (yCount - xCount > 0)
            {
                yCount--;
                yCount--;
                xCount++;

                if ((yCount - 1) * xCount < itemCount)
                {
                    break;
                }
            }
            
            if (xCount < 1)
            {
                xCount = 1;
            }

            // The area counts as wide unless it is at least 200 taller than it is wide. yCount is
            // 1 here, so xCount starts as itemCount: two or three items stay in one row, and any
            // other count is split over two rows. For example, 6 items give 3 columns and 2 rows.
            if (compW + 200 > compH)
            {
                xCount = itemCount / yCount;
                if (xCount == 2 && yCount == 1|| xCount == 3 && yCount == 1)
                {
                }
                else if (xCount == itemCount)
                {
                    yCount++;
                    xCount = itemCount / yCount;
                }
            }
            else if (compH + 200 > compW)
            {
                yCount = itemCount / xCount;
                if (yCount == 2 && xCount == 1 || yCount == 3 && xCount == 1)
                {
                }
                else if (yCount == itemCount)
                {
                    xCount++;
                    yCount = itemCount / xCount;
                }
            }
            else
            {
                yCount = itemCount / 2;
                xCount = 2;
            }
            
            if (yCount < 1)
            {
                yCount = 1;
            }

            // Integer division can leave fewer cells than items. Each pass adds a column and drops
            // a row, putting the row back if only one or none would remain, until every item has a
            // cell. For 5 items in a wide area, 2×2 becomes 3×1, the row is restored to give 3×2,
            // and that holds 6.
            while (xCount * yCount < itemCount)
            {
                xCount++;
                yCount--;
                if (yCount <= 1)
                {
                    yCount++;
                }
            }

            for (int r = 0; r < xCount; r++)
            {
                mainGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());                
            }

            for (int r = 0; r < yCount; r++)
            {                
                mainGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            }
        }

        /// <summary>
        /// Removes all items and all row and column definitions, and returns the cursor to the
        /// first cell.
        /// </summary>
        public void ClearItems()
        {
            RowCounter = 0;
            ColumnCounter = 0;
            mainGrid.Children.Clear();
            mainGrid.RowDefinitions.Clear();
            mainGrid.ColumnDefinitions.Clear();
        }

        /// <summary>
        /// Shorthand with no title or type hint, so the item is placed without a header.
        /// </summary>
        public void PopulateData(object value)
        {
            PopulateData("", "", value, "");
        }
                
        /// <summary>
        /// Picks a viewer by checking in order: a byte array as an image, a DataTable, the "link"
        /// type hint, strings and value types, and anything else as a tree. Each call fills exactly
        /// one cell.
        /// </summary>
        public void PopulateData(string title, string subtitle, object value, string dataType)
        {
            // DBNull and null add nothing and don't advance the cell cursor.
            if (value == DBNull.Value) { return; }
            if (value == null) { return; }

            DataTable dataTable = null;
            byte[] array = value as byte[];
            if (array == null)
            {
                dataTable = value as DataTable;
            }

            Type t = value.GetType();
            System.Windows.UIElement uielement = null;             
            
            if (array != null)
            {
                // Stretch.Fill sizes the picture to the cell without keeping its aspect ratio.
                // Bytes that don't decode as an image make Convert throw, and that isn't caught
                // here.
                System.Windows.Media.Imaging.BitmapImage bitmapImage = Convert(array);
                uielement = new System.Windows.Controls.Image { Source = bitmapImage, HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center, Stretch = System.Windows.Media.Stretch.Fill, Margin = new Thickness(ItemMargin) };
            }
            else if (dataTable != null)
            {
                TableDataViewWpf tdv = new TableDataViewWpf();
                tdv.InitControl(ifsp, appService, mainService, ims, null);
                tdv.PopulateData(dataTable, string.Empty, null);
                tdv.HorizontalAlignment = HorizontalAlignment.Stretch;
                tdv.VerticalAlignment = VerticalAlignment.Stretch;
                tdv.Margin = new Thickness(ItemMargin);
                uielement = tdv;                
            }
            else if (dataType == "link")
            {
                // With the "link" hint the value's text is treated as a link, whatever its runtime
                // type; byte arrays and DataTables were already matched above.
                var link = value.ToString();
                WebVisualizerWpf webVisualizer = new WebVisualizerWpf();
                webVisualizer.VisualizeLink(link, ims);                
                webVisualizer.Margin = new Thickness(ItemMargin);
                uielement = webVisualizer;                
            }
            else if (t == typeof(string) || t.IsValueType)
            {
                var textValue = value.ToString();

                // Only the start of the text is tested, ignoring case: text beginning with "http"
                // or "www" counts as a link, and text beginning with a doctype, html, xhtml or xml
                // tag counts as HTML.
                bool isLink = textValue.StartsWith("http", StringComparison.OrdinalIgnoreCase) || textValue.StartsWith("www", StringComparison.OrdinalIgnoreCase);
                bool isHtml = textValue.StartsWith("<!doctype html>", StringComparison.OrdinalIgnoreCase) || textValue.StartsWith("<html", StringComparison.OrdinalIgnoreCase) ||
                                textValue.StartsWith("<xhtml", StringComparison.OrdinalIgnoreCase) || textValue.StartsWith("<xml", StringComparison.OrdinalIgnoreCase);
                if (isLink || isHtml)
                {
                    WebVisualizerWpf webVisualizer = new WebVisualizerWpf();
                    webVisualizer.VisualizeData(textValue, ims);                    
                    webVisualizer.Margin = new Thickness(ItemMargin);
                    uielement = webVisualizer;                    
                }
                else
                {
                    // Plain text goes to a Windows Forms control inside a WindowsFormsHost, and
                    // this host gets no ItemMargin.
                    TextVisualizer tv = new TextVisualizer();
                    tv.VisualizeData(value, null);
                    tv.Dock = System.Windows.Forms.DockStyle.Fill;
                    uielement = new WindowsFormsHost { Child = tv };                    
                }
            }
            else
            {
                // Every other value reaches here, including a DataTree, a List<object>, or any
                // other object, which becomes a one-item tree.
                DataTree dataTree = value as Cymevio.Database.Objects.DataTree;
                if (dataTree == null)
                {
                    dataTree = new Cymevio.Database.Objects.DataTree();
                }

                // A List<object> replaces the tree's items entirely. A DataTree is shown as it is.
                // Any other single object is added as one more item.
                if (value is List<object>)
                {
                    dataTree.Items = value as List<object>;
                }
                else if (!ReferenceEquals(dataTree, value))
                {
                    ((List<object>)dataTree.Items).Add(value);
                }

                TreeDataViewWpf tdv = new TreeDataViewWpf();
                tdv.InitControl(ifsp, appService, mainService, ims, null);
                tdv.PopulateData(dataTree);
                tdv.Margin = new Thickness(ItemMargin);

                uielement = tdv;
            }

            if (uielement == null) { return; }
            
            // The border is a separate child placed in the same cell. It is added before the
            // content, so the content is drawn over it.
            System.Windows.Controls.Border b = new System.Windows.Controls.Border();
            b.SnapsToDevicePixels = true;
            b.BorderThickness = new System.Windows.Thickness(1);
            b.BorderBrush = ItemBorderBrush;
            b.CornerRadius = new System.Windows.CornerRadius(0);

            System.Windows.Controls.Grid.SetRow(b, RowCounter);
            System.Windows.Controls.Grid.SetColumn(b, ColumnCounter);
            mainGrid.Children.Add(b);

            // Any title other than the empty string, null included, puts the item under a header
            // built by GetGrid.
            if (title != "")
            {
                Grid glocal = GetGrid(title, uielement);
                System.Windows.Controls.Grid.SetRow(glocal, RowCounter);
                System.Windows.Controls.Grid.SetColumn(glocal, ColumnCounter);
                mainGrid.Children.Add(glocal);
            }                
            else
            {
                System.Windows.Controls.Grid.SetRow(uielement, RowCounter);
                System.Windows.Controls.Grid.SetColumn(uielement, ColumnCounter);
                mainGrid.Children.Add(uielement);
            }
            
            // Advances across the row; after the last column the cursor wraps to column 0 of the
            // next row.
            ColumnCounter++;

            if (ColumnCounter == xCount)
            {
                ColumnCounter = 0;
                RowCounter += 1;
            }            
        }

        /// <summary>
        /// Builds a two-row grid: a fixed 24-pixel header holding the title label, and the item
        /// filling the rest.
        /// </summary>
        private Grid GetGrid(string title, System.Windows.UIElement uielement)
        {
            var g = new Grid{RowDefinitions = {new RowDefinition { Height = new GridLength(24, GridUnitType.Pixel) }, new RowDefinition()}};

            var l = new Label();
            l.Content = title;
            l.FontSize = 14;
            l.FontWeight = FontWeights.SemiBold;
            l.Height = 20;
            l.Margin = new Thickness(2, 0, 0, 2);            
            l.Padding = new Thickness(-2);            
            l.BorderThickness = new Thickness(0, 0, 0, 0.5);
            l.BorderBrush = SolidColorBrush3399ff;

            Grid.SetRow(l, 0);
            Grid.SetColumn(l, 0);
            g.Children.Add(l);

            Grid.SetRow(uielement, 1);
            Grid.SetColumn(uielement, 0);
            g.Children.Add(uielement);
            
            return g;
        }

        /// <summary>
        /// Encodes the image as PNG in memory, then decodes it back as a WPF bitmap.
        /// </summary>
        public System.Windows.Media.Imaging.BitmapImage Convert(System.Drawing.Image img)
        {
            using (var stream = new System.IO.MemoryStream())
            {
                img.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                stream.Position = 0;

                var result = new System.Windows.Media.Imaging.BitmapImage();
                result.BeginInit();

                // According to MSDN, "The default OnDemand cache option retains access to the stream until the image is needed."
                // Force the bitmap to load right now so we can dispose the stream.
                result.StreamSource = stream;
                result.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
                result.EndInit();
                
                return result;
            }
        }

        /// <summary>
        /// OnLoad reads the whole stream during EndInit, so the bitmap stays usable after the using
        /// block disposes the stream.
        /// </summary>
        public System.Windows.Media.Imaging.BitmapImage Convert(byte[] array)
        {
            using (var stream = new System.IO.MemoryStream(array))
            {
                var result = new System.Windows.Media.Imaging.BitmapImage();                
                result.BeginInit();
                result.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
                result.StreamSource = stream;                
                result.EndInit();
                return result;
            }
        }
    }
}
