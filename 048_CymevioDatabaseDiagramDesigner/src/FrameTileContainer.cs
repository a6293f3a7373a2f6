/*
 * Lays out a 100-row by 6-column grid of FrameTiles and hands free tiles to diagram items. GetNext
 * scans row by row for the first tile not InUse, starting at a row chosen by its mode, marks it
 * used and advances lastft to the deepest row handed out. InUse flags and lastft persist between
 * calls and nothing here clears them, so tiles are not returned to the pool. GetShortestWay
 * compares the connection points of two items' tiles and picks the closest pair by horizontal plus
 * vertical distance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Cymevio.Database.DiagramDesigner
{
    public class FrameTileContainer
    {
        private const int xItemsCount = 6;
        private const int yItemsCount = 100;
        private int xPos = 20;
        private int yPos = 40;
        private int xCount = 240;
        private int itemHeight = 200;
        /// <summary>
        /// Indexed [row, column], matching yItemsCount rows and xItemsCount columns.
        /// </summary>
        private FrameTile[,] Items = new FrameTile[100, 6];
        /// <summary>
        /// Starts as a standalone tile outside the grid with row 0, so the first single-item search
        /// begins at the top.
        /// </summary>
        public FrameTile lastft = new FrameTile(0, 0, 10, 10);

        public FrameTileContainer()
        {
            // Toggled after every tile; with an even column count each row starts unshifted, so
            // columns 1, 3 and 5 sit 10 pixels right and down. Example: row 0 gives column 0 at
            // (20,40) and column 1 at (270,50).
            var unshifted = true;

            for (var row = 0; row < yItemsCount; ++row)
            {
                for (var column = 0; column < 6; ++column)
                {
                    if (unshifted)
                    {
                        Items[row, column] = new FrameTile(column, row, xPos, yPos);
                    }
                    else
                    {
                        Items[row, column] = new FrameTile(column, row, xPos + 10, yPos + 10);
                    }
                    unshifted = !unshifted;
                    xPos += xCount;
                }
                // Rows after the first begin at x 40, whereas row 0 began at 20 from the field
                // initializer.
                xPos = 40;
                // Rows are 200 pixels apart while a tile is 100 tall, leaving vertical space
                // between rows.
                yPos += itemHeight;
            }
        }

        /// <summary>
        /// If no free tile exists, the search ends on the last tile it visited, Items[99,5], which
        /// is marked used again and returned.
        /// </summary>
        public FrameTile GetNext(DesignerItem item, DesignerItem parent, bool singleItem)
        {
            var tile = Items[0, 0];

            if (singleItem)
            {
                // Single items start at lastft's row, so free tiles in earlier rows are skipped.
                for (var row = lastft.yIndex; row < yItemsCount; ++row)
                {
                    var found = false;
                    for (var column = 0; column < 6; ++column)
                    {
                        tile = Items[row, column];
                        if (!tile.InUse)
                        {
                            found = true;
                            break;
                        }
                    }
                    if (found)
                    {
                        break;
                    }
                }
            }
            else if (parent == null)
            {
                // Without a parent the whole grid is scanned from row 0, column 0.
                for (var row = 0; row < yItemsCount; ++row)
                {
                    var found = false;
                    for (var column = 0; column < 6; ++column)
                    {
                        tile = Items[row, column];
                        if (!tile.InUse)
                        {
                            found = true;
                            break;
                        }
                    }
                    if (found)
                    {
                        break;
                    }
                }
            }
            else
            {
                // A child is placed at or below its parent's row and never in column 0; this
                // relies on the parent's TilePostion having been set by an earlier call.
                var tilePostion = parent.TilePostion;
                tile = this.Items[tilePostion.yIndex, tilePostion.xIndex];
                var found = false;
                for (var row = tilePostion.yIndex; row < yItemsCount; ++row)
                {
                    for (var column = 1; column < 6; ++column)
                    {
                        tile = this.Items[row, column];
                        if (!tile.InUse)
                        {
                            found = true;
                            break;
                        }
                    }
                    if (found)
                    {
                        break;
                    }
                }
            }

            tile.InUse = true;

            // lastft only moves downward, to the tile with the greatest row index handed out so
            // far.
            if (tile.yIndex > this.lastft.yIndex)
            {
                this.lastft = tile;
            }

            return tile;
        }

        /// <summary>
        /// Builds every pairing of the child's twelve points with the parent's twelve, 144 in all,
        /// and returns the one with the smallest distance. Example: child at (20,40) and parent at
        /// (270,50) give 160 for Right1–Left1, Right2–Left2 and Right3–Left3; List.Sort is
        /// unstable, so which tied pair wins is not fixed.
        /// </summary>
        public TilePair GetShortestWay(DesignerItem child, DesignerItem parent)
        {
            var list = new List<TilePair>(48);
            foreach (var childPoint in child.TilePostion.Points)
            {
                foreach (var parentPoint in parent.TilePostion.Points)
                {
                    var tilePair = default(TilePair);
                    tilePair.Child = childPoint;
                    tilePair.Parent = parentPoint;
                    tilePair.Distance = this.GetDistance(childPoint, parentPoint);
                    list.Add(tilePair);
                }
            }
            list.Sort(new Comparison<TilePair>((c1, c2) => c1.Distance.CompareTo(c2.Distance)));

            return list[0];
        }

        /// <summary>
        /// Adds the absolute horizontal and vertical differences between p1 and p2.
        /// Example: (120,50) against (100,80) gives 20 + 30 = 50. The result is symmetric.
        /// </summary>
        public double GetDistance(PointX p1, PointX p2)
        {
            // Computed in double so the comparison and negation need no integer casting later.
            double xDistance = p1.X - p2.X;
            if (xDistance < 0.0)
            {
                xDistance = -xDistance;
            }

            double yDistance = p1.Y - p2.Y;
            if (yDistance < 0.0)
            {
                yDistance = -yDistance;
            }

            return xDistance + yDistance;
        }

        /// <summary>
        /// Integer division truncates, so (1,0) and (2,0) give (1,0).
        /// </summary>
        private Point MidPoint(Point pt1, Point pt2)
        {
            var midX = (pt1.X + pt2.X) / 2;
            var midY = (pt1.Y + pt2.Y) / 2;

            return new Point(midX, midY);
        }

        /// <summary>
        /// Straight-line distance rounded half away from zero: (0,0) to (3,4) gives 5, and (0,0) to
        /// (1,1) gives 1.
        /// </summary>
        public static int Distance(Point p1, Point p2)
        {
            var dx = p1.X - p2.X;
            var dy = p1.Y - p2.Y;
            return (int)Math.Round(Math.Sqrt(dx * dx + dy * dy),
                MidpointRounding.AwayFromZero);
        }
    }
}
