/*
 * Defines a tree node view model that mirrors a database object's name and image, plus list types
 * for nodes and their cells. A Node built from a DbObject copies the object's name, image and
 * reference, then listens to its PropertyChanged so the displayed text is re-read when the
 * connection name changes. Only Text raises a notification through the base class; the other
 * properties are plain. The image is held as a System.Drawing image and converted to a WPF
 * BitmapSource whenever ImageSource is read.
 */
#region Using Statements

using System;
using System.Collections.Generic;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Cymevio.Database.Objects;
using Cymevio.Common.Utility;

#endregion

namespace Cymevio.App.Shell.ViewModels
{
    public class Node : TreeViewItemViewModel
    {
        private string _Text = String.Empty;
        private Node _Parent;
        private DbObject dbo;
        private CellCollection _Cells = new CellCollection();
      
        public Node(Node parentNode) : base(null, true)
        {
            Parent = parentNode;
        }
      

      
        /// <summary>
        /// dbo must not be null, as its Name and Image are read and its event subscribed; the
        /// handler is not removed here, so dbo keeps this node reachable while dbo is alive.
        /// </summary>
        public Node(Node parentNode, DbObject dbo) : base(null, true)
        {
            this.dbo = dbo;
            this.Tag = dbo;
            Text = dbo.Name;
            Image = dbo.Image;
            Tag = dbo;
            Parent = parentNode;

            dbo.PropertyChanged += Dbo_PropertyChanged;
        }

        private void Dbo_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only a ConnectionName change is handled, and the node text is then re-read from the
            // sender's Name rather than from the changed property.
            if (e.PropertyName == "ConnectionName")
            {
                DbObject dbo = sender as DbObject;
                Text = dbo.Name;
            }
        }

        /// <summary>
        /// Unlike the other constructors this one uses the base parameterless constructor and
        /// leaves Image null.
        /// </summary>
        public Node(Node parentNode, string text) 
        {
            Text = text;
            Parent = parentNode;
        }

        public bool Editable { get; set; }
        public string TagString { get; set; }


        public string Text
        {
            get { return _Text; }
            set
            {
                // Raises a notification on every assignment, even when the new text equals the old
                // one.
                _Text = value;
                OnPropertyChanged("Text");
            }
        }

        public string TextDisplayFormat { get; set; }
        public string Tooltip { get; set; }

        public Node Parent
        {
            get { return _Parent; }
            set { _Parent = value; }
        }

        public BitmapSource ImageSource
        {
            get
            {
                // The cast throws InvalidCastException when Image is an Image but not a Bitmap,
                // such as a Metafile, while a null Image casts to null; nothing is cached, so the
                // conversion runs on each read.
                System.Drawing.Bitmap bitmap = (System.Drawing.Bitmap)Image;
                
                return ImageUtil.CreateBitmapSource(bitmap);
            }
        }
        
        public System.Drawing.Image Image { get; set; }

        public System.Drawing.Image ImageExpanded { get; set; }

        public System.Windows.Controls.ContextMenu ContextMenu { get; set; }

        public void Remove()
        {
        }

        

        internal void CollapseAll()
        {
        }

        internal void ExpandAll()
        {
        }

        public eNodeExpandVisibility ExpandVisibility;

        bool expandShield;

        /// <summary>
        /// Starts as an empty CellCollection; the setter can replace it with any instance,
        /// including null.
        /// </summary>
        public CellCollection Cells
        {
            get
            {
                return _Cells;
            }
            set { _Cells = value; }
        }



        protected override void LoadItems()
        {
        }


    }

    public class CellCollection : List<Cell>
    {
        public CellCollection()
            : base()
        {
        }
    }

    public class NodeCollection : List<Node>
    {
    }

    public class Cell
    {
        public Cell()
        {
        }

        public Cell(string text)
        {
        }


        /// <summary>
        /// These attributes only describe the properties to designers such as a property grid: Tag
        /// is hidden there, while TagString and Text are shown under their categories.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.Category("Data")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.Description("Indicates text that contains data about the cell.")]
        public object Tag { get; set; }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Data")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.Description("Indicates text that contains data about the cell.")]
        public string TagString { get; set; }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.Description("Indicates text displayed in the cell.")]
        [System.ComponentModel.Localizable(true)]
        public string Text { get; set; }
    }
}
