// Stand-in for DevComponents DotNetBar's Metro tiles (WinForms), written for this suite.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar.Metro
{
    /// <summary>A tile: a large button showing its title.</summary>
    public class MetroTileItem : BaseItem
    {
        private Size tileSize = new Size(150, 80);

        public ElementStyle TileStyle { get; } = new ElementStyle();
        /// <summary>
        /// TileColor, the alignments, SymbolColor and the animation settings are only stored; the
        /// tile shows as a plain button of TileSize, unlike DotNetBar's coloured, animated tiles.
        /// </summary>
        public eMetroTileColor TileColor { get; set; }
        public string TitleText { get => Text; set => Text = value; }
        public ContentAlignment TitleTextAlignment { get; set; }
        public ContentAlignment ImageTextAlignment { get; set; }
        public Color SymbolColor { get; set; }
        public bool AnimationEnabled { get; set; }
        public int AnimationDuration { get; set; }
        public int AutoRotateFramesInterval { get; set; }

        public Size TileSize
        {
            get => tileSize;
            set { tileSize = value; Changed(); }
        }

        internal override ToolStripItem CreateView() => new ToolStripButton { AutoSize = false, TextImageRelation = TextImageRelation.ImageAboveText };

        internal override void UpdateView() => view.Size = tileSize;
    }

    [ToolboxItem(false)]
    public class MetroTilePanel : ItemPanel { }

    public enum eMetroTileColor { Default, Blue, Teal, Green, Orange, Magenta, Plum, RedOrange, Yellowish, Gray, Olive, Maroon, Orchid, Coffee, Azure, Blueish, Lime, Rust }
}

namespace DevComponents.DotNetBar.Metro.ColorTables
{
    /// <summary>The two colours a Metro colour scheme is made from.</summary>
    public class MetroColorGeneratorParameters
    {
        public MetroColorGeneratorParameters(Color canvasColor, Color baseColor)
        {
            CanvasColor = canvasColor;
            BaseColor = baseColor;
        }

        public Color CanvasColor { get; }
        public Color BaseColor { get; }
    }
}
