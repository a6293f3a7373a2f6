/*
 * Base data for a dashboard item: identity (a Guid, a parent id and guid, application and module
 * names), title text, position and size, WPF background and border colours, a data binding path
 * and refresh-timer settings. Position and size are stored as doubles, and the Point and Size
 * properties write through to them. Many setters raise OnPropertyChanged, while the identity
 * properties and the auto-properties do not. Title, Height, Width, DataSource, BackColor1,
 * BackColor2 and BindingPath notify only when the value actually changes. Category and Browsable
 * attributes shape what a property grid shows, and the string colour helpers give System.Drawing
 * colours a text form for XML.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Xml.Serialization;
using NC = System.ComponentModel;

namespace Cymevio.Dashboard.Core.Data
{
    [Serializable()]
    public class CoreComponent : Cymevio.Common.Object.PersistentObject
    {
        /// <summary>
        /// Backing values for Location and Size. They change only through those two setters, so
        /// they start empty and do not follow later assignments to Left, Top, Height or Width.
        /// </summary>
        private Point itemLocation;
        private Size itemSize;
        /// <summary>
        /// Stays -1 until a parent id is assigned.
        /// </summary>
        private int _ParentId = -1;
        private string _ParentGuid = string.Empty;
        private string projectName = string.Empty;
        private string _ModuleName = string.Empty;
        private string title = string.Empty;
        private string _SubTitle = "";
        private bool _ShowTitle = true;
        /// <summary>
        /// Default placement is 10,10, with a box 300 wide and 250 high.
        /// </summary>
        private double _Left = 10;
        private double _Top = 10;
        private double _Height = 250;
        private double _Width = 300;
        private string _dataSource = string.Empty;
        private System.Windows.Media.Color backColor1 = System.Windows.Media.Colors.White;
        private System.Windows.Media.Color backColor2 = System.Windows.Media.Colors.WhiteSmoke;
        private System.Windows.Media.Color _borderColor = System.Windows.Media.Colors.Silver;
        private string _BindingPath;
        private bool _TimerIsEnabled = false;
        private int _TimerInMinutes = 5;

        #region Constructors and Initializers

        /// <summary>
        /// Title is set through its setter, so construction already raises PropertyChanged for
        /// "Title". Derived constructors run afterwards and may overwrite it.
        /// </summary>
        public CoreComponent()
        {
            this.Title = "MyTitle";
        }
        /// <summary>
        /// Id stays Guid.Empty until this is called, and each call replaces it with a new random
        /// Guid.
        /// </summary>
        public void CreateNewGuid()
        {
            this.Id = Guid.NewGuid();
        }

        #endregion

        #region Design time logic

        [Browsable(false)]
        public Guid Id { get; set; } = Guid.Empty;
        [Browsable(false)]
        public int ParentId
        {
            get { return this._ParentId; }
            set { this._ParentId = value; }
        }
        
        [Browsable(false)]
        public string ParentGuid
        {
            get { return this._ParentGuid; }
            set { this._ParentGuid = value; }
        }
        [Browsable(false)]
        public string ParentAppName
        {
            get { return this.projectName; }
            set { this.projectName = value; }
        }

        [Browsable(false)]
        public string ModuleName
        {
            get { return this._ModuleName; }
            set { this._ModuleName = value; }
        }

        [NC.Category("Title")]
        public string Title
        {
            get
            {
                return this.title;
            }
            set
            {
                if (value != this.title)
                {
                    this.title = value;
                    this.OnPropertyChanged("Title");
                }
            }
        }

        [NC.Category("Title")]
        public string SubTitle
        {
            get { return this._SubTitle; }
            set
            {
                this._SubTitle = value;
                OnPropertyChanged("SubTitle");
            }
        }
        
        [NC.Category("Title")]
        [System.ComponentModel.Description("")]
        [Browsable(true)]
        public bool ShowTitle
        {
            get { return this._ShowTitle; }
            set
            {
                this._ShowTitle = value;
                OnPropertyChanged("ShowTitle");
            }
        }

        public bool CanGrow { get; set; }

        [Browsable(false)]
        public Point Location
        {
            get
            {
                return itemLocation;
            }
            // The stored point is set first, then Left and Top (each raising its own
            // notification), then "Location" is raised. For example, Point(40, 25) leaves Left at
            // 40.0 and Top at 25.0.
            set
            {
                this.itemLocation = value;
                this.Left = value.X;
                this.Top = value.Y;
                this.OnPropertyChanged("Location");
            }
        }
        [Browsable(false)]
        public double Left
        {
            get { return this._Left; }
            set { this._Left = value; OnPropertyChanged("Left"); }
        }
        [Browsable(false)]
        public double Top
        {
            get { return this._Top; }
            set { this._Top = value; OnPropertyChanged("Top"); }
        }
        [Browsable(false)]
        public int ZIndex { get; set; }

        //Size
        [Browsable(false)]
        public Size Size
        {
            get
            {
                return itemSize;
            }
            // Height and Width notify only when they differ from the current values, but "Size" is
            // raised on every assignment.
            set
            {
                this.itemSize = value;
                this.Height = value.Height;
                this.Width = value.Width;
                this.OnPropertyChanged("Size");
            }
        }

        [Browsable(false)]
        public double Height
        {
            get { return this._Height; }
            set
            {

                if (this._Height != value)
                {
                    this._Height = value;
                    this.OnPropertyChanged("Height");
                }
            }
        }

        [Browsable(false)]
        public double Width
        {
            get { return this._Width; }
            set
            {

                if (this._Width != value)
                {
                    this._Width = value;
                    this.OnPropertyChanged("Width");
                }
            }
        }

        [Browsable(false)]
        public string DataSource
        {
            get
            {
                return this._dataSource;
            }
            set
            {
                if (this._dataSource != value)
                {
                    this._dataSource = value;
                    this.OnPropertyChanged("DataSource");
                }
            }
        }

        [NC.Category("Appearance")]
        [XmlElement(Namespace = "System.Windows.Media")]
        public System.Windows.Media.Color BackColor1
        {
            get
            {
                return this.backColor1;
            }
            set
            {
                if (this.backColor1 != value)
                {
                    this.backColor1 = value;
                    this.OnPropertyChanged("BackColor1");
                }
            }
        }

        [NC.Category("Appearance")]
        [XmlElement(Namespace = "System.Windows.Media")]
        public System.Windows.Media.Color BackColor2
        {
            get
            {
                return this.backColor2;
            }
            set
            {
                if (this.backColor2 != value)
                {
                    this.backColor2 = value;
                    this.OnPropertyChanged("BackColor2");
                }
            }
        }

        /// <summary>
        /// Converts to a System.Drawing colour so that SerializeColor can format it. The setter
        /// parses with MediaUtility's own DeserializeColor, not the one in this class, then
        /// converts back and assigns through BackColor1, which notifies only when the colour
        /// differs.
        /// </summary>
        [Browsable(false)]
        public string BackColor1AsString
        {
            get
            {
                return SerializeColor(Cymevio.Dashboard.Controls.Visualizers.MediaUtility.ConvertFromWpfColor(BackColor1));
            }
            set
            {
                BackColor1 = Cymevio.Dashboard.Controls.Visualizers.MediaUtility.ConvertToColor(Cymevio.Dashboard.Controls.Visualizers.MediaUtility.DeserializeColor(value));
            }
        }

        [NC.Category("Appearance")]
        [XmlElement(Namespace = "System.Windows.Media")]
        public System.Windows.Media.Color BorderColor
        {
            get { return this._borderColor; }
            set
            {
                this._borderColor = value;
                OnPropertyChanged("BorderColor");
            }
        }

        [Browsable(false)]
        public string BindingPath
        {
            get { return this._BindingPath; }
            set
            {
                // The comparison uses the raw incoming value, so assigning "x" while "{x}" is
                // stored still re-wraps the value and raises the notification again.
                if (this._BindingPath != value)
                {
                    this._BindingPath = value;
                    // A brace is added at each end independently: "Sales.Total" becomes
                    // "{Sales.Total}", "{a" becomes "{a}", an empty string becomes "{}", and "{x}"
                    // is left unchanged. The value must not be null at this point, because
                    // EndsWith is called on it.
                    if (!this._BindingPath.EndsWith("}"))
                    {
                        this._BindingPath += "}";
                    }
                    if (!this._BindingPath.StartsWith("{"))
                    {
                        this._BindingPath = "{" + this._BindingPath; ;
                    }
                    OnPropertyChanged("BindingPath");
                }
            }
        }

        #endregion

        #region Serialization and Deserialization of Graphical Objects
        
        /// <summary>
        /// A named colour becomes "NamedColor:&lt;name&gt;", for example "NamedColor:Red". Any
        /// other colour lists alpha, red, green and blue in decimal, for example
        /// "ARGBColor:255:10:20:30".
        /// </summary>
        public string SerializeColor(Color color)
        {
            if (color.IsNamedColor)
            {
                return string.Format("{0}:{1}", ColorFormat.NamedColor, color.Name);
            }
            else
            {
                return string.Format("{0}:{1}:{2}:{3}:{4}", ColorFormat.ARGBColor,
                    color.A, color.R, color.G, color.B);
            }
        }

        /// <summary>
        /// Reverses SerializeColor. The prefix is matched to ColorFormat ignoring case, so
        /// "argbcolor:..." also works. An unknown prefix makes Enum.Parse throw, missing fields
        /// throw when indexed, and a component above 255 or a non-numeric one makes byte.Parse
        /// throw.
        /// </summary>
        public Color DeserializeColor(string color)
        {
            string[] values = color.Split(':');

            ColorFormat format = (ColorFormat)Enum.Parse(typeof(ColorFormat), values[0], true);

            switch (format)
            {
                case ColorFormat.NamedColor:
                    return Color.FromName(values[1]);
                case ColorFormat.ARGBColor:
                    byte alpha = byte.Parse(values[1]);
                    byte red = byte.Parse(values[2]);
                    byte green = byte.Parse(values[3]);
                    byte blue = byte.Parse(values[4]);

                    return Color.FromArgb(alpha, red, green, blue);
            }

            // Reached only when the prefix parses to a ColorFormat value other than the two
            // handled above, such as a numeric string naming neither member.
            return Color.White;
        }

        #endregion

        #region Obsolete? Implementation Logic

        [NC.Category("Appearance")]
        [NC.Description("Background")]
        [Browsable(false)]
        public Image BackImageObj { get; set; }
        [Browsable(false)]
        public bool CanTransform { get; set; }
        [Browsable(false)]
        public double TransformAngle { get; set; }

        #endregion
        #region Timer

        [NC.Category("Timer")]
        public bool TimerIsEnabled
        {
            get { return this._TimerIsEnabled; }
            set
            {
                this._TimerIsEnabled = value;
                OnPropertyChanged("TimerIsEnabled");
            }
        }

        /// <summary>
        /// Any int is accepted as given, including zero or a negative number. The default is 5.
        /// </summary>
        [NC.Category("Timer")]
        public int TimerInMinutes
        {
            get { return this._TimerInMinutes; }
            set
            {
                this._TimerInMinutes = value;
                OnPropertyChanged("TimerInMinutes");
            }
        }
        
        #endregion
    }
}
