/*
 * Lays out a set of values in a grid of equal fixed-size cells and picks a viewer for each value
 * by its runtime type. Init must run first. It chooses the column and row counts from the item
 * count and the control's shape, then sizes the cells. Each PopulateData call wraps one viewer in
 * a panel and puts it in the next free cell, moving left to right and starting a new row after the
 * last column.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Cymevio.Database.Shared.Win.DataView
{
    using System.Drawing;

    using Cymevio.Common.Framework.Services;
    using Cymevio.Database.Logic.Win.Controls;
    using Cymevio.Database.Objects;
    using Cymevio.Database.Shared.Win.Visualzer;
    using Cymevio.Framework.Services;
    using Cymevio.Database.Provider;

    public partial class ItemsControlWin : UserControl
    {
        public IMessageService ims;
        public IFrameworkServiceProvider ifsp;
        public IMainService mainService;
        public IApplicationService appService;
        /// <summary>
        /// Any non-empty text gives each cell panel a single-line border; the text itself is never
        /// read.
        /// </summary>
        public string BorderStyleAsStr { get; set; } = ""; 


        public ItemsControlWin()
        {
            InitializeComponent();
        }

        public void InitControl(IApplicationService appService, IFrameworkServiceProvider ifsp, IMainService mainService)
        {
            this.appService = appService;
            this.ifsp = ifsp;
            this.mainService = mainService;
        }
        /// <summary>
        /// These are the column and row counts chosen by Init; PopulateData starts a new row when
        /// its column counter reaches xCount.
        /// </summary>
        private int xCount = 1;
        private int yCount = 1;
        public void Init(int itemCount)
        {
            xCount = 1;
            yCount = 1;
            
            yCount = yCount == 0 ? 1 : yCount;

            while (yCount-xCount>0)
            {
                yCount--;
                yCount--;
                xCount++;

                if ((yCount-1) * xCount < itemCount)
                {
                    break;
                }
            }

            if (xCount < 1)
            {
                xCount = 1;
            }
            // The control counts as wide unless Height is at least Width + 200. All items then go
            // in one row, which is split into two rows unless there are exactly 2 or 3 items, e.g.
            // 6 items go from 6x1 to 3x2.
            if (Width + 200 > Height)
            {
                xCount = itemCount / yCount;

                if ((xCount != 2 || yCount != 1) && (xCount != 3 || yCount!=1) && xCount == itemCount)
                {
                    yCount++;
                    xCount = itemCount / yCount;
                }
            }
            else if (Height + 200 > Width)
            {
                // This mirrors the wide branch for a tall control: one column is split into two,
                // e.g. 4 items become 2 columns by 2 rows.
                yCount = itemCount / xCount;

                if ((yCount != 2 || xCount != 1) && (yCount != 3 || xCount != 1) && yCount == itemCount)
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

			// Clamping keeps the later divisions from dividing by zero; e.g. 1 item on a wide
			// control leaves xCount at 0.
			if (yCount < 1)
			{
				yCount = 1;
			}

			if (xCount < 1)
			{
				xCount = 1;
			}

			// Integer division can leave too few cells for an odd count, so rows are traded for
			// columns until every item fits, e.g. 5 items at 2x2 become 3x1, then 4x1, then 5x1.
			while (xCount * yCount < itemCount)
			{
				xCount++;
				yCount--;

				if (yCount <= 0)
				{
					yCount = 1;
				}

				if (xCount * yCount != itemCount && (xCount + 1) * yCount > itemCount)
				{
					xCount++;
				}
			}

			mainGrid.ColumnCount = xCount;
            mainGrid.RowCount = yCount;

            // Cells get absolute pixel sizes by integer division of the current size, e.g. a width
            // of 552 over 2 columns gives 276 each. These styles are appended after any styles
            // already present.
            int iwidth = Width / xCount;

            for (int i = 0; i < xCount; i++)
            {
                mainGrid.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, iwidth));
            }

            int ihieght = Height / yCount;

            for (int i = 0; i < yCount; i++)
            {
                mainGrid.RowStyles.Add(new RowStyle(SizeType.Absolute, ihieght));
            }
        }

        /// <summary>
        /// The image is copied into a new Bitmap because an image loaded from a stream needs that
        /// stream kept open, and here the stream is disposed.
        /// </summary>
        public Image Convert(byte[] array)
        {
            using (var ms = new MemoryStream(array))
            {
                using (var img = Image.FromStream(ms))
                {
                    return new Bitmap(img);
                }
            }
        }

        public void PopulateData(object value)
        {
            PopulateData("", value);
        }

        public void PopulateData(string title, object value)
        {
            // Null, DBNull, and any string or value type without a URL or HTML prefix add nothing
            // and leave the cell counters unchanged.
            if (value == DBNull.Value)
            {
                return;
            }

            if (value == null)
            {
                return;
            }

            DataTable dataTable = null;
            // A byte array is decoded as an image and takes precedence over the DataTable check.
            byte[] imgArr = value as byte[];

            if (imgArr == null)
            {
                dataTable = value as DataTable;
            }

            var Type = value.GetType();
          
            UserControl ctrl=null;

            if (imgArr!=null)
            {
                Image imgBitmap = Convert(imgArr);

                ImageVisualizer visualizer = new ImageVisualizer
                {
                    ToolBarVisible = false
                };

                visualizer.VisualizeImage((Bitmap)imgBitmap);

                ctrl = visualizer;
            }
            else if (dataTable != null)
            {
                TableDataView dataView = new TableDataView();
                dataView.InitControl(ifsp, appService, mainService, ims, null);
                dataView.PopulateData(dataTable, string.Empty, null);
                dataView.Dock = DockStyle.Fill;

                ctrl = dataView;
            }
            else if (Type.Name == "String" || Type.IsValueType)
            {
                string strValue = value.ToString();

                // These are case-insensitive prefix tests only: text such as "42" matches neither,
                // so no viewer is made.
                bool isUrl = strValue.StartsWith("http", StringComparison.OrdinalIgnoreCase) ||
                             strValue.StartsWith("www", StringComparison.OrdinalIgnoreCase);

                bool isHtml = strValue.StartsWith("<!doctype html>", StringComparison.OrdinalIgnoreCase) ||
                              strValue.StartsWith("<html", StringComparison.OrdinalIgnoreCase) ||
                              strValue.StartsWith("<xhtml", StringComparison.OrdinalIgnoreCase) ||
                              strValue.StartsWith("<xml", StringComparison.OrdinalIgnoreCase);

                if (isUrl || isHtml)
                {
                    WebVisualizer webVisualizer = new WebVisualizer();
                    webVisualizer.VisualizeData(strValue, ims);
                    ctrl = webVisualizer;
                }
            }
            else
            {
                // Any other object is shown as a tree. A DataTree is used as it is, a List<object>
                // becomes its items, and anything else becomes its single item.
                DataTree dataTree = value as DataTree;
                if (dataTree == null)
                {
                    dataTree = new DataTree();
                }

                if (value is List<object>)
                {
                    dataTree.Items = value as List<object>;
                }
                else if (!(value is DataTree))
                {
                    ((List<object>)dataTree.Items).Add(value);
                }

                TreeDataView dataView = new TreeDataView();
                dataView.InitControl(ifsp, appService, mainService, ims, null);
                dataView.PopulateData(dataTree);

                ctrl = dataView;
            }

            if (ctrl == null)
            {
                return;
            }

            Panel pnl = new Panel();
            pnl.Dock = DockStyle.Fill;

            if (BorderStyleAsStr != "")
            {
                pnl.BorderStyle = BorderStyle.FixedSingle;
            }

            ctrl.Dock = DockStyle.Fill;

            // The viewer is added before the title label. WinForms docks later-added controls
            // first, so the label takes the top strip and the viewer fills the rest.
            pnl.Controls.Add(ctrl);

            if (title != string.Empty)
            {
                Label lblTitle = new Label();
                lblTitle.Size = new Size(400, 16);
                lblTitle.Text = title;
                
                lblTitle.Dock = DockStyle.Top;
                pnl.Controls.Add(lblTitle);
            }

            // Successive calls with xCount 2 fill cells (0,0), (1,0), (0,1), (1,1) as column, row.
            mainGrid.Controls.Add(pnl, ColumnCounter, RowCounter);

            ColumnCounter += 1;

            if (ColumnCounter == xCount)
            {
                ColumnCounter = 0;
                RowCounter += 1;
            }
        }

        /// <summary>
        /// These hold the next free cell, advanced only when a viewer is actually added.
        /// </summary>
        int RowCounter = 0;
        int ColumnCounter = 0;
    }
}
