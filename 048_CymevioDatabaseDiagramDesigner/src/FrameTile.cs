/*
 * A FrameTile is one square cell of a layout grid: it has a pixel position, grid indices and an
 * InUse flag set when the cell is handed out. Its constructor builds twelve named connection
 * points, three per side at offsets 10, 50 and 90 from the corner. PointX pairs a
 * System.Drawing.Point with a name and exposes only read-only coordinates.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Cymevio.Database.DiagramDesigner
{
    public class FrameTile
    {
        public int xIndex;
        public int yIndex;
        public double XPos;
        public double YPos;
        /// <summary>
        /// Only the right-hand points use this width; the bottom points use the literal 100, so the
        /// tile stays square only while the two agree.
        /// </summary>
        private static int itemWidth = 100;
        public bool InUse;
        public PointX Location;
        public PointX RightConnector;
        public PointX TopConnector;
        public PointX LeftConnector;
        public PointX BottomConnector;
        /// <summary>
        /// The constructor fills this in the order Right, Top, Left, Bottom, twelve points in all.
        /// </summary>
        public List<PointX> Points = new List<PointX>(4);

        public FrameTile(int xIndex, int yIndex, int xPos, int yPos)
        {
            this.xIndex = xIndex;
            this.yIndex = yIndex;
            this.XPos = xPos;
            this.YPos = yPos;
            // Example: a tile at (20,40) gets Right2 at (120,90), Top1 at (30,40) and Bottom3 at
            // (110,140).
            this.Location = new PointX("Location", xPos, yPos);
            this.Points.Add(new PointX("Right1", xPos + FrameTile.itemWidth, yPos + 10));
            this.Points.Add(new PointX("Right2", xPos + FrameTile.itemWidth, yPos + 50));
            this.Points.Add(new PointX("Right3", xPos + FrameTile.itemWidth, yPos + 90));
            this.Points.Add(new PointX("Top1", xPos + 10, yPos));
            this.Points.Add(new PointX("Top2", xPos + 50, yPos));
            this.Points.Add(new PointX("Top3", xPos + 90, yPos));
            this.Points.Add(new PointX("Left1", xPos, yPos + 10));
            this.Points.Add(new PointX("Left2", xPos, yPos + 50));
            this.Points.Add(new PointX("Left3", xPos, yPos + 90));
            this.Points.Add(new PointX("Bottom1", xPos + 10, yPos + 100));
            this.Points.Add(new PointX("Bottom2", xPos + 50, yPos + 100));
            this.Points.Add(new PointX("Bottom3", xPos + 90, yPos + 100));
            this.InUse = false;
        }
    }

    /// <summary>
    /// A value type, so each assignment or list read yields its own copy of the point and name.
    /// </summary>
    public struct PointX
    {
        /// <summary>
        /// Coordinates are fixed after construction because X and Y have only getters, while Name
        /// stays a public writable field.
        /// </summary>
        private Point point;
        public string Name;

        public PointX(string name, int x, int y)
        {
            this.point = new Point(x, y);
            this.Name = name;
        }

        public int X
        {
            get => this.point.X;
        }

        public int Y
        {
            get => this.point.Y;
        }
    }
}
