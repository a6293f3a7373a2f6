// Stand-in for DevComponents DotNetBar (WinForms), written for this suite: the enumerations callers use.
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// Only the members callers use are defined here, and DotNetBar's enumerations have more.
    /// Casting any other value gives an unnamed number.
    /// </summary>
    public enum eBackgroundImagePosition { Stretch, Tile }
    public enum eBorderSide { None = 0, Left = 1, Right = 2, Top = 4, Bottom = 8 }
    public enum eBorderType { None, SingleLine, Etched, RaisedInner, Sunken }
    public enum eButtonColor { BlueWithBackground, OrangeWithBackground }
    public enum eButtonStyle { Default, Image, ImageAndText, TextOnlyAlways }
    public enum eButtonTextAlignment { Center, Left, Right }
    public enum eCheckBoxStyle { CheckBox, RadioButton }
    public enum eColorSchemePart { None, BarBackground, BarCaptionInactiveText, BarDockedBorder, ItemBorder, ItemPressedBackground, ItemPressedBackground2, ItemText, PanelBackground, PanelBackground2, PanelBorder, PanelText }
    public enum eCornerType { Square, Rounded }
    public enum eDockSide { None, Left, Right, Top, Bottom, Document }
    public enum eDotNetBarStyle { StyleManagerControlled, Office2007, Metro, OfficeMobile2014, VS2005, VS2010, VisualStudio2012Light, Windows7 }
    public enum eGrabHandleStyle { None, Caption, CaptionDotted, ResizeHandle, VerticalIcon }
    public enum eImagePosition { Left, Top }
    public enum eItemAlignment { Near, Far }
    public enum eLayoutType { Toolbar, DockContainer }
    public enum eMenuVisibility { VisibleAlways }
    public enum eOffice2010ColorScheme { Blue, Silver, Black, VS2010 }
    public enum eOrientation { Horizontal, Vertical }
    public enum ePopupAnimation { SystemDefault }
    public enum eProgressBarItemColor { Normal, Error }
    public enum ePropertyGridHelpType { DocComment }
    public enum ePropertySort { Categorized, Alphabetical }
    public enum eSplitterStyle { Office2007 }
    public enum eStyle { Windows7Blue }
    public enum eStyleBorderType { None, Solid, Etched }
    public enum eStyleTextAlignment { Near, Center, Far }
    public enum eTabLayoutType { FixedWithNavigationBox }
    public enum eTabStripAlignment { Top, Bottom }
    public enum eTabStripStyle { Office2007Dock, Office2007Document }
    public enum eWizardButtonState { Auto, True, False }

    /// <summary>Keyboard shortcuts of items; each value is the matching Keys combination.</summary>
    public enum eShortcut
    {
        None = 0,
        CtrlA = Keys.Control | Keys.A, CtlA = CtrlA,
        CtrlC = Keys.Control | Keys.C, CtlC = CtrlC,
        CtrlN = Keys.Control | Keys.N,
        CtrlS = Keys.Control | Keys.S,
        CtrlV = Keys.Control | Keys.V, CtlV = CtrlV,
        CtrlX = Keys.Control | Keys.X, CtlX = CtrlX,
        CtrlY = Keys.Control | Keys.Y, CtlY = CtrlY,
        CtrlZ = Keys.Control | Keys.Z, CtlZ = CtrlZ,
        Del = Keys.Delete,
        Ins = Keys.Insert,
        F1 = Keys.F1,
        F2 = Keys.F2,
        F5 = Keys.F5,
    }
}
