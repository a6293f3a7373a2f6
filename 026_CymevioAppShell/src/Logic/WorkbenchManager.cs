/*
 * WorkbenchManager opens, finds, saves and closes the editor tabs held by the shell's control bar
 * (mainBar). The CreateEditor overloads resolve a connection, build a long path key from the
 * connection name, database name and item name, and reuse an open tab with that key when
 * AvoidToAdd allows it. Otherwise they create the control type, wrap it in a DockContainerItemWpf
 * through AddControl and AddWorkControl, and then initialise it. The save and close methods ask
 * the user about each dirty editor through SaveEditor and remove tabs only after they finish
 * enumerating BarItems. mainBar and AppManager are not set by the constructor and must be assigned
 * before most methods run.
 */
using AvalonDock.Layout;
using log4net;
using Cymevio.Common.Data;
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Controls;
using Cymevio.Common.Framework.Data;
using Cymevio.Common.Framework.Query;
using Cymevio.Common.Framework.Services;
using Cymevio.Common.Framework.Settings;
using Cymevio.Common.IO;
using Cymevio.Common.Utility;
using Cymevio.Database.Provider;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.App.LicenseManager.Logic;
using Cymevio.App.Shell.Controls;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Windows.Input;

namespace Cymevio.App.Shell.Logic
{
    /// <summary>
    /// Every lookup here goes through mainBar.BarItems and compares dock item names
    /// case-insensitively, so the long path built by GetLongPath acts as the identity of an open
    /// editor.
    /// </summary>
    public class WorkbenchManager
    {
        Cymevio.Business.Framework.Controls.IControlBar _MainBar = null;
        /// <summary>
        /// Nearly every method dereferences this without a null check; CloseChildTabs is the only
        /// one that treats a missing bar as "nothing to close".
        /// </summary>
        public Cymevio.Business.Framework.Controls.IControlBar mainBar
        {
            get
            {
                return _MainBar;
            }
            set
            {
                _MainBar = value;
            }
        }

        /// <summary>
        /// Read by AvoidToAdd and by the error handlers, so it must be assigned after construction
        /// and before any editor is created.
        /// </summary>
        public MainAppManager AppManager;

        public IApplicationService iappServ;
        public IFrameworkServiceProvider ifsp;
        public IConnectionService iconnServ;

        // properties
        public Form ParentForm;
        // counters
        public int documentCounter = 1;

        public IDataService DataService;
        public IProjectService projectService;

        /// <summary>
        /// A prefix that marks project-relative paths; IsValidPath accepts any name starting with
        /// it as a file path.
        /// </summary>
        public static string ProjectFilePathExt = @"..\";

        /// <summary>
        /// Only the project service is resolved from the provider here; mainBar, AppManager and
        /// DataService are left for the caller to set.
        /// </summary>
        public WorkbenchManager(Form parentForm, IApplicationService iapp, Cymevio.Common.Framework.Services.IFrameworkServiceProvider ifsp, Cymevio.Common.Framework.IConnectionService ics)
        {
            ParentForm = parentForm;
            this.iappServ = iapp;
            this.projectService = ifsp.GetService<Cymevio.Business.Framework.IProjectService>();
            this.ifsp = ifsp;
            this.iconnServ = ics;
        }

        /// <summary>
        /// Collects the file objects behind open editors. For each tab, the hint of a WPF work
        /// control is used; the WinForms control's hint is checked only when the tab has no
        /// BaseWorkControlWpf. Tabs whose hint isn't an IFileInfo are skipped.
        /// </summary>
        public List<IFileInfo> GetAllFileItems()
        {
            List<IFileInfo> itemList = new List<IFileInfo>();

            // The foreach casts every bar item to DockContainerItemWpf, the type AddWorkControl
            // creates.
            foreach (DockContainerItemWpf item in mainBar.BarItems)
            {
                Cymevio.Common.Data.IFileInfo fileItem = null;
                var wpfControl = item.WpfControl as Cymevio.Base.Controls.Wpf.BaseWorkControlWpf;
                if (wpfControl != null)
                {
                    fileItem = wpfControl.hint as Cymevio.Common.Data.IFileInfo;
                }
                if (wpfControl == null)
                {
                    var winControl = item.Control as Common.Framework.Controls.BaseWorkControlWin;
                    if (winControl != null)
                    {
                        fileItem = winControl.hint as Cymevio.Common.Data.IFileInfo;
                    }
                }

                if (fileItem != null)
                {
                    itemList.Add(fileItem);
                }
            }

            return itemList;
        }


        // Converts an image
        public static Bitmap ResizeImage(Image image, int width, int height)
        {
            // Returns a new bitmap that the caller owns and should dispose; the source image is
            // left untouched.
            var destRect = new Rectangle(0, 0, width, height);
            var destImage = new Bitmap(width, height);

            // Keeping the source DPI means the resized bitmap keeps the same resolution metadata
            // and only its pixel count changes.
            destImage.SetResolution(image.HorizontalResolution, image.VerticalResolution);

            using (var graphics = Graphics.FromImage(destImage))
            {
                // SourceCopy writes source pixels over the new bitmap instead of blending them
                // with its empty transparent background.
                graphics.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
                graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

                using (var wrapMode = new ImageAttributes())
                {
                    // TileFlipXY mirrors the image past its edges during sampling, so bicubic
                    // filtering near the border doesn't pull in transparent pixels and leave a
                    // faint halo.
                    wrapMode.SetWrapMode(System.Drawing.Drawing2D.WrapMode.TileFlipXY);
                    graphics.DrawImage(image, destRect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, wrapMode);
                }
            }

            return destImage;
        }

        /// <summary>
        /// Builds the key used to find an open editor. With a connection named Local on database
        /// Sales, the name Orders becomes "[Local]\Sales\Orders". Without a provider the database
        /// segment is empty, giving "[Local]\\Orders". With no connection the name is returned
        /// unchanged.
        /// </summary>
        private string GetLongPath(string filePath, Cymevio.Database.Provider.ConnectionData cd)
        {
            var s = filePath;
            if (cd != null)
            {
                s = @"[" + cd.ConnectionName + @"]\" + (cd.DbProvider != null ? cd.DbProvider.CurrentDatabaseName : string.Empty) + @"\" + filePath;
            }
            return s;
        }

        /// <summary>
        /// Checks if the param is a valid path
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static bool IsValidPath(string filePath)
        {
            // Examples: "..\q.sql" passes through the prefix test, "\\srv\share\a.sql" and
            // "C:\a.sql" pass the final test, while "Orders" or "[Local]\Sales\Orders" return
            // false because the second character isn't a colon.
            if (string.IsNullOrEmpty(filePath))
                return false;
            if (filePath.StartsWith(ProjectFilePathExt))
                return true;
            // Return true if filePath is network or local path, but not if it's another database object
            return (filePath.StartsWith(@"\\") || (filePath.Length >= 2 && filePath[1] == ':'));
        }

        /// <summary>
        /// True means an existing tab with the same key should be reused instead of opening
        /// another. That holds in presentation mode, when the module allows only one instance, or
        /// when the name is a file path. With canAddMore true and a plain object name it returns
        /// false, so each call opens a new tab.
        /// </summary>
        private bool AvoidToAdd(bool canAddMore, string filePath)
        {
            if (AppManager.PresentationMode)
                return AppManager.PresentationMode;

            var isValid = IsValidPath(filePath);

            return !canAddMore | isValid;
        }

        private static readonly ILog _log = LogManager.GetLogger(typeof(WorkbenchManager));

        /// <summary>
        /// Create Editor for All type documents
        /// </summary>
        /// <param name="type">Type of control</param>
        /// <param name="hint">hint param stores FileName path of Query file, Table Name for table data viewer or additional info for various controls</param> 
        /// <returns></returns>
        public IBaseWorkControl CreateEditor(bool addToWorkBench, System.Type type, System.Windows.Forms.Form parentForm, Cymevio.Database.Provider.ConnectionData cd, Image img, string name, string title, bool canAddMore, bool reqProvider, ProjectItem pitem, object hint)
        {
            // A provider is required but no connection was given. With a project item, the item is
            // loaded and cd stays null; the provider is later taken from the item at the
            // DbProvider assignment. Without an item, the active connection is used.
            if (reqProvider && cd == null)
            {
                if (pitem != null)
                {
                    projectService.LoadItem(pitem);
                }
                else
                {
                    cd = iconnServ.ActiveConnection;
                }
            }

            IBaseWorkControl baseEditor = null;
            var itemtitle = FileUtility.GetShortFilePath(title);
            var longpath = GetLongPath(name, cd);
            var avoid = AvoidToAdd(canAddMore, name);

            IDockContainerItem dockItem;
            // Only editors meant for the workbench are looked up; for those, an existing tab is
            // selected and its control is returned without creating anything.
            if (addToWorkBench && avoid && Contains(longpath, out dockItem))
            {
                baseEditor = dockItem.ChildControl;
                dockItem.IsSelected = true;

                return baseEditor;
            }

            // The suffix is added after the lookup, so it changes the shown title but not the key:
            // a title "Orders" becomes "Orders\Data".
            if (hint is DataDocument)
                itemtitle += @"\Data";

            baseEditor = (IBaseWorkControl)Activator.CreateInstance(type);

            baseEditor.ProjectItem = pitem;
            dockItem = AddControl(addToWorkBench, cd, baseEditor, parentForm, img, name, longpath, itemtitle, canAddMore, avoid);

            // InitShield is raised while InitControl runs and lowered afterwards. IsDirty is then
            // reset so that the editor opens clean whatever setup did to it.
            baseEditor.InitShield = true;
            baseEditor.InitControl(null, cd, parentForm, dockItem, ifsp, pitem, hint);
            baseEditor.InitShield = false;

            baseEditor.IsDirty = false;
            baseEditor.Title = itemtitle;
            // A non-null project item is cast to DbObject for its module name and provider.
            // Without an item the module name is empty and the editor keeps the provider it
            // already had.
            baseEditor.ModuleName = (pitem != null) ? ((Cymevio.Database.Objects.DbObject)pitem).ModuleName : "";
            baseEditor.DbConnection = cd;
            baseEditor.DbProvider = (pitem != null) ? ((Cymevio.Database.Objects.DbObject)pitem).DbProvider : baseEditor.DbProvider;
            baseEditor.IsFreemium = NLicenseManager.NLicenseStatus == NLicenseStatus.Freemium;
            baseEditor.PresentationMode = AppManager.PresentationMode;
            dockItem.IsSelected = true;

            return baseEditor;
        }

        public IBaseWorkControl CreateEditor(bool addToWorkBench, ConnectionData cd, BaseModule module, string filePath, string title, ProjectItem pitem, object hint)
        {
            // Modules without their own control type open in a ModuleExplorer.
            System.Type type = (module.ControlType != null) ? module.ControlType : typeof(ModuleExplorer);
            return CreateEditor(addToWorkBench, cd, module, type, filePath, title, pitem, hint);
        }

        // createeditor from module
        public IBaseWorkControl CreateEditor(bool addToWorkBench, ConnectionData cd, BaseModule module, System.Type ctrlType, string filePath, string title, ProjectItem pitem, object hint)
        {
            // Passes no existing editor, so a new one is created, and takes the icon, instance
            // rule and connection requirement from the module.
            return CreateEditor(addToWorkBench, null, cd, module, ctrlType, ParentForm, module.SmallIcon, filePath, title, module.CanAddMore,
                                module.ConnectionRequired, pitem, hint);
        }

        /// <summary>
        /// The main creation path. It returns null when a required connection or its provider is
        /// missing. If any step throws, the error dialog is shown and whatever baseEditor holds at
        /// that moment is returned. The finally block clears the wait cursor on every exit,
        /// including the early returns.
        /// </summary>
        public IBaseWorkControl CreateEditor(bool addToWorkBench, IBaseWorkControl baseEditor, ConnectionData cd, BaseModule imodule, Type type, Form parentForm, Image img, string name, string itemtitle,
            bool canAddMore, bool connRequired, ProjectItem pitem, object data)
        {
            try
            {
                Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

                // The active connection stands in only when none was passed and the module needs
                // one.
                if (cd == null & connRequired)
                {
                    cd = iconnServ.ActiveConnection;
                    if (cd == null || cd.DbProvider == null)
                        return null;
                }

                // A connection passed in without a provider is refused as well when one is
                // required.
                if (cd != null & connRequired && cd.DbProvider == null)
                    return null;

                var title = FileUtility.GetShortFilePath(itemtitle);

                var longpath = GetLongPath(name, cd);

                var avoid = AvoidToAdd(canAddMore, name);

                IDockContainerItem dockItem;
                // Unlike the first overload, this lookup runs even when addToWorkBench is false.
                if (avoid && Contains(longpath, out dockItem))
                {
                    dockItem.IsSelected = true;

                    baseEditor = dockItem.ChildControl;

                    return baseEditor;
                }

                // A caller-supplied editor is used as it is; only a newly created one gets the
                // module name.
                if (baseEditor == null)
                {
                    var theObject = Activator.CreateInstance(type);
                    // Without data, the module's DataType is instantiated, unless it is string. A
                    // file object with an empty name then takes the shortened title.
                    if (data == null && imodule.DataType != null && imodule.DataType != typeof(string))
                        data = Activator.CreateInstance(imodule.DataType);

                    var fileItem = data as IFileInfo;
                    if (fileItem != null)
                    {
                        fileItem.Name = (fileItem.Name == string.Empty) ? title : fileItem.Name;
                    }

                    baseEditor = theObject as IBaseWorkControl;

                    baseEditor.ModuleName = imodule.ModuleName;
                }
 
                // The connection's 16-pixel image is drawn onto the module icon so tabs from
                // different connections can be told apart.
                if (cd != null && img != null)
                {
                    img = ImageUtil.DrawImage(img, cd.Image16, true);
                }

                _log.Debug("CreateEditor-AddControl");

                dockItem = AddControl(addToWorkBench, cd, baseEditor, parentForm, img, name, longpath, title, canAddMore, avoid);

                baseEditor.InitShield = true;
                baseEditor.InitControl(imodule, cd, parentForm, dockItem, ifsp, pitem, data);
                baseEditor.InitShield = false;

                baseEditor.IsDirty = false;
                baseEditor.Title = title;
                baseEditor.ProjectItem = pitem;
                baseEditor.IsFreemium = NLicenseManager.NLicenseStatus == NLicenseStatus.Freemium;

            }
            catch (Exception ex)
            {
                Mouse.OverrideCursor = null;
                AppManager.ShowErrorDialog(ex);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }

            return baseEditor;
        }
        /// <summary>
        /// Compares the parent directory with the path minus trailing backslashes. "C:\Data\" gives
        /// "C:\Data" on both sides and returns true. "C:\Data\file.txt" and "C:\Data" return false.
        /// </summary>
        bool IsFolder(string ThePath)
        {
            string strPath = @"\";
            return System.IO.Path.GetDirectoryName(ThePath) == ThePath.TrimEnd(strPath.ToCharArray());
        }

        #region Adding controls

        /// <summary>
        /// Wraps an editor in a dock item, or returns an already open item whose name matches
        /// fullname when reuse applies. The avoid flag computed by the caller can be passed in, or
        /// it is recomputed from canAddMore and name.
        /// </summary>
        internal IDockContainerItem AddControl(bool addToWorkBench, ConnectionData cd, IBaseWorkControl baseEditor, System.Windows.Forms.Form parentForm, 
                                                System.Drawing.Image img, string name, string fullname, string title, 
                                                bool canAddMore, bool avoid)
        {
            _log.Debug("AddControl");

            if (cd != null && img != null)
            {
                img = ImageUtil.DrawImage(img, cd.Image16, true);
            }

            IDockContainerItem dockItem;
            if (addToWorkBench && (avoid || AvoidToAdd(canAddMore, name)) && Contains(fullname, out dockItem))
            {
                dockItem.IsSelected = true;

                // The assignment below changes only this method's parameter, so the caller keeps
                // its own editor reference; the existing child is relinked to its dock item.
                baseEditor = dockItem.ChildControl;
                baseEditor.docItem = dockItem;

                return dockItem;
            }

            var docItem = AddWorkControl(addToWorkBench, baseEditor, name, fullname, title, img);

            return docItem;
        }

        #endregion

        /// <summary>
        /// Returns the first bar item whose name equals the key, ignoring case, and null through
        /// the out parameter when none matches.
        /// </summary>
        public bool Contains(string name, out IDockContainerItem _docitem)
        {
            _docitem = null;
            foreach (IDockContainerItem item in mainBar.BarItems)
            {
                if (item.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
                {
                    _docitem = item;
                    return true;
                }
            }

            return false;
        }

        public void ShowHeader(bool showHeader)
        {
        }

        /// <summary>
        /// Matches by project item reference, then asks the bar to show that item; in
        /// PresentationWindow this selects the matching FlipView page. Returns false when no open
        /// tab belongs to the item.
        /// </summary>
        public bool SelectItem(ProjectItem pitem, int index)
        {
            foreach (IDockContainerItem item in mainBar.BarItems)
            {
                if (item.ProjectItem == pitem)
                {
                    mainBar.BringIntoView(item, index);
                    item.IsSelected = true;
                    return true;
                }
            }

            return false;
        }

        #region AddWorkControl

        /// <summary>
        /// Name and ToolTip both hold the long path, so Contains and the indexer find the tab by
        /// that key. WPF work controls become the content directly; any other control is cast to a
        /// WinForms Control and hosted. With addToWorkBench false, the item is built and returned
        /// but never placed on the bar.
        /// </summary>
        public DockContainerItemWpf AddWorkControl(bool addToWorkBench, IBaseWorkControl control, string name, string fullname, string title, System.Drawing.Image img)
        {
            var docItem = new DockContainerItemWpf();
            docItem.Name = fullname;
            docItem.Title = title;
            docItem.ToolTip = fullname;
            docItem.IconSource = ImageUtil.CreateImageSource(img);
            docItem.IsSelected = true;

            docItem.ChildControl = control;
            docItem.ProjectItem = control.ProjectItem;
            docItem.ParentDockContainer = mainBar;

            control.docItem = docItem;

            if (control is Cymevio.Base.Controls.Wpf.BaseWorkControlWpf)
            {
                docItem.Content = control;
            }
            else
            {
                docItem.Content = GetWinHost((System.Windows.Forms.Control)control);
            }

            if (addToWorkBench)
            {
                // In PresentationWindow this appends the control to the FlipView and selects it,
                // keeping BarItems and the pages at matching indexes.
                mainBar.AddControl(docItem, control);
            }

            return docItem;
        }
        #endregion 

        /// <summary>
        /// Saves only WPF work controls, without asking the user. A failure on one editor shows an
        /// error and the loop moves on to the next.
        /// </summary>
        public void SaveEditors()
        {
            foreach (IDockContainerItem item in mainBar.BarItems)
            {
                if (item is LayoutContent)
                {
                    try
                    {
                        var child = item.ChildControl as Cymevio.Base.Controls.Wpf.BaseWorkControlWpf;
                        if (child != null)
                        {
                            child.Save();
                        }
                    }
                    catch (Exception ex)
                    {
                        AppManager.ShowErrorDialog(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when the user pressed Cancel. With closeSelected false, the currently
        /// selected tab is left open.
        /// </summary>
        public bool SaveAndCloseEditors(bool closeSelected)
        {
            bool b = false;
            var closeItems = new List<IDockContainerItem>();
            foreach (IDockContainerItem item in mainBar.BarItems)
            {
                if (item is LayoutContent)
                {
                    if (closeSelected || item != mainBar.GetSelectedItem())
                    {
                        try
                        {
                            b = SaveEditor(item, item.Name);
                            // Cancel stops the loop, but the tabs already confirmed before it are
                            // still closed below.
                            if (b)
                                break;

                            // An item whose save threw is not added here and stays open.
                            closeItems.Add(item);
                        }
                        catch (Exception ex)
                        {
                            AppManager.ShowErrorDialog(ex);
                        }
                    }
                }
            }
            // Tabs are removed only after the loop, so BarItems isn't changed while it is being
            // enumerated.
            foreach (var item in closeItems)
            {
                try
                {
                    mainBar.RemoveControl(item);
                }
                catch (Exception ex)
                {
                    AppManager.ShowErrorDialog(ex);
                }
            }

            return b;
        }

        /// <summary>
        /// Returns the open document with the given name
        /// </summary>
        /// <param name="name">path as ID</param>
        /// <returns></returns>
        public DockContainerItemWpf this[string name]
        {
            get
            {
                // Same case-insensitive match as Contains, returned as the concrete dock item, or
                // null when nothing matches.
                foreach (DockContainerItemWpf item in mainBar.BarItems)
                {
                    if (item.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
                    {
                        return item;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Closes each tab whose WinForms or WPF work control uses this exact connection object.
        /// Returns true on Cancel, and in that case returns at once without removing any tab
        /// collected so far.
        /// </summary>
        public bool CloseChildTabs(Cymevio.Database.Provider.ConnectionData cd)
        {
            if (mainBar == null)
                return true;

            bool b = false;

            var closeItems = new List<IDockContainerItem>();
            foreach (IDockContainerItem item in mainBar.BarItems)
            {
                try
                {
                    var winControl = item.ChildControl as Common.Framework.Controls.BaseWorkControlWin;
                    if (winControl != null && winControl.DbConnection == cd)
                    {
                        b = SaveEditor(item, item.Name);
                        if (b)
                        {
                            return b;
                        }
                        closeItems.Add(item);
                    }

                    var wpfControl = item.ChildControl as Cymevio.Base.Controls.Wpf.BaseWorkControlWpf;
                    if (wpfControl != null && wpfControl.DbConnection == cd)
                    {
                        b = SaveEditor(item, item.Name);
                        if (b)
                        {
                            return b;
                        }
                        closeItems.Add(item);
                    }
                }
                catch (Exception ex)
                {
                    AppManager.ShowErrorDialog(ex);
                }
            }

            foreach (var item in closeItems)
            {
                try
                {
                    mainBar.RemoveControl(item);
                }
                catch (Exception ex)
                {
                    AppManager.ShowErrorDialog(ex);
                }
            }

            return b;
        }

        /// <summary>
        /// These members only hand back the parent form, forward to MainAppManager or the app
        /// settings, or return fixed DotNetBar styles.
        /// </summary>
        public System.Windows.Forms.Form ParentFrame
        {
            get
            {
                return ParentForm;
            }
        }

        public string AppPath
        {
            get
            {
                return MainAppManager.StartupPath;
            }
        }

        public DevComponents.DotNetBar.eDotNetBarStyle AppGuiStyle
        {
            get { return DevComponents.DotNetBar.eDotNetBarStyle.Windows7; }
        }

        public DevComponents.DotNetBar.eTabStripStyle TabStripStyle
        {
            get { return DevComponents.DotNetBar.eTabStripStyle.Office2007Dock; }
        }

        public EditorSettings EditorSettings
        {
            get { return AppStart.appSettings.EditorSettings; }
        }

        public string GetSnippetPath(QueryType qtype, string name)
        {
            return MainAppManager.GetSnippetPath(qtype, name);
        }

        public string GetTemplatePath(string topPath, string folderPath)
        {
            return MainAppManager.GetTemplatePath(topPath, folderPath);
        }

        // Common save editor
        // Returns true if Cancel is pressed
        public bool SaveEditor(IDockContainerItem item, string editorName)
        {
            // WPF is tried first; the WinForms type is the fallback.
            IBaseWorkControl baseWorkControl = item.ChildControl as Cymevio.Base.Controls.Wpf.BaseWorkControlWpf ;
            if (baseWorkControl == null)
            {
                baseWorkControl = item.ChildControl as Common.Framework.Controls.BaseWorkControlWin;
            }
            bool res = false;
            if (baseWorkControl != null)
            {
                if (baseWorkControl.IsDirty)
                {
                    DialogResult findRes = DevComponents.DotNetBar.MessageBoxEx.Show(ParentForm, item.Text + " is about to close. Save it?", 
                        "Closing", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                    if (findRes == DialogResult.Yes)
                    {
                        baseWorkControl.Save();
                        res = false;
                    }
                    else if (findRes == DialogResult.No)
                    {
                        baseWorkControl.IsDirty = false;
                        res = false;
                    }
                    else if (findRes == DialogResult.Cancel)
                    {
                        res = true;
                    }
                }
            }

            // res == true == Cancel pressed
            return res;
        }

        /// <summary>
        /// Stretching the host lets the WinForms control fill the whole WPF dock item.
        /// </summary>
        public static System.Windows.Forms.Integration.WindowsFormsHost GetWinHost(System.Windows.Forms.Control ctrl) 
        {
            return new System.Windows.Forms.Integration.WindowsFormsHost
            {
                HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch,
                VerticalAlignment = System.Windows.VerticalAlignment.Stretch,
                Child = ctrl
            };
        }
    }
}
