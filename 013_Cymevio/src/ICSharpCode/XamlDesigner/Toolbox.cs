/*
 * Builds and persists the designer toolbox. AddAssembly loads an assembly from a file and
 * registers it with MyTypeFinder. It then collects its public concrete UIElement types that have a
 * public parameterless constructor into an AssemblyNode, sorted by name. The path is recorded in
 * Settings.Default.AssemblyList so LoadSettings can reload it later, and Remove takes it back out.
 * AddComponents adds a fixed set of dashboard widgets from this assembly, each with an icon
 * converted from an embedded bitmap. All of this state is shared through the static Instance.
 */
using Demo.XamlDesigner.Logic;
using ICSharpCode.XamlDesigner.Configuration;
using Cymevio.Dashboard.Designer;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using pbs = ICSharpCode.XamlDesigner.Properties.Resources;

namespace ICSharpCode.XamlDesigner
{
    public class Toolbox
    {
        public Toolbox()
        {
            AssemblyNodes = new ObservableCollection<AssemblyNode>();
            ComponentNodes = new ObservableCollection<ComponentNode>();
        }

        public ObservableCollection<AssemblyNode> AssemblyNodes { get; private set; }
        public ObservableCollection<ComponentNode> ComponentNodes { get; private set; }
        /// <summary>
        /// Stays null until AddComponents runs, and then points to the node that call created.
        /// </summary>
        public ComponentNode DefaultComponentNode { get; private set; }

        /// <summary>
        /// The public entry point always records the path in settings, so a user-added assembly
        /// survives a restart.
        /// </summary>
        public void AddAssembly(string path) 
        { 
            AddAssembly(path, true); 
        }

        /// <summary>
        /// Loading, registering, scanning and adding the node all happen before the path is saved,
        /// so a load or reflection exception leaves settings unchanged.
        /// </summary>
        private void AddAssembly(string path, bool updateSettings)
        {
            var assembly = Assembly.LoadFile(path);

            // Registration happens even when the scan below finds no controls in the assembly.
            MyTypeFinder.Instance.RegisterAssembly(assembly);

            var assemblyNode = new AssemblyNode();
            assemblyNode.Assembly = assembly;
            assemblyNode.Path = path;

            foreach (var type in assembly.GetExportedTypes())
            {
                if (IsControl(type))
                    assemblyNode.Controls.Add(new ControlNode { Name = type.Name, Type = type });
            }
            // Uses string.CompareTo, which compares by the current culture, so "Button" sorts
            // before "Canvas".
            assemblyNode.Controls.Sort((c1, c2) => c1.Name.CompareTo(c2.Name));

            AssemblyNodes.Add(assemblyNode);
            // LoadSettings passes false because its paths already come from this list, and
            // re-adding them would duplicate every entry on each load.
            if (updateSettings)
            {
                if (Settings.Default.AssemblyList == null)
                    { Settings.Default.AssemblyList = new System.Collections.Specialized.StringCollection(); }
                Settings.Default.AssemblyList.Add(path);
            }
        }

        /// <summary>
        /// The node's assembly is this one, and every entry has a fixed name, icon and widget type.
        /// Calling this again adds another node.
        /// </summary>
        public void AddComponents(bool updateSettings)
        {
            ComponentNode compNode = new ComponentNode();
            compNode.Assembly = typeof(Toolbox).Assembly;
            MyTypeFinder.Instance.RegisterAssembly(compNode.Assembly);

            BitmapSource image = ConvertBitmap(pbs.Report16);
            compNode.Controls.Add(new ControlNode { Name = "Report", Image = image, Type = typeof(ReportWidget) });
            image = ConvertBitmap(pbs.Chart16);
            compNode.Controls.Add(new ControlNode { Name = "Chart", Image = image, Type = typeof(ChartWidget) });
            image = ConvertBitmap(pbs.Dataset16);
            compNode.Controls.Add(new ControlNode { Name = "DataSet", Image = image, Type = typeof(DataSetWidget) });
            image = ConvertBitmap(pbs.WebPage16);
            compNode.Controls.Add(new ControlNode { Name = "Web", Image = image, Type = typeof(WebPageWidget) });
            image = ConvertBitmap(pbs.PivotTable16);
            compNode.Controls.Add(new ControlNode { Name = "CrossTable", Image = image, Type = typeof(CrossTableWidget) });
            image = ConvertBitmap(pbs.filter_green_24);
            compNode.Controls.Add(new ControlNode { Name = "Filters", Image = image, Type = typeof(ParameterWidget) });
            image = ConvertBitmap(pbs.Text16);
            compNode.Controls.Add(new ControlNode { Name = "Text", Image = image, Type = typeof(TextWidget) });
            image = ConvertBitmap(pbs.Image16);
            compNode.Controls.Add(new ControlNode { Name = "Image", Image = image, Type = typeof(ImageWidget) });
            image = ConvertBitmap(pbs.TextBox16);
            compNode.Controls.Add(new ControlNode { Name = "TextBox", Image = image, Type = typeof(TextBoxWidget) });
            image = ConvertBitmap(pbs.Python16);
            // The script entries all share ScriptWidget and differ only by ModuleName, which tells
            // each language entry apart.
            compNode.Controls.Add(new ControlNode { Name = "Python", ModuleName = "Python", Image = image, Type = typeof(ScriptWidget) });
            image = ConvertBitmap(pbs.R32);
            compNode.Controls.Add(new ControlNode { Name = "R", ModuleName = "RSta", Image = image, Type = typeof(ScriptWidget) });
            image = ConvertBitmap(pbs.Julia16);
            compNode.Controls.Add(new ControlNode { Name = "Julia", ModuleName = "Julia", Image = image, Type = typeof(ScriptWidget) });
            image = ConvertBitmap(pbs.Kotlin16);
            compNode.Controls.Add(new ControlNode { Name = "Kotlin", ModuleName = "Kotlin", Image = image, Type = typeof(ScriptWidget) });
            image = ConvertBitmap(pbs.MatLab16);
            compNode.Controls.Add(new ControlNode { Name = "MatLab", ModuleName = "MatLab", Image = image, Type = typeof(ScriptWidget) });
            image = ConvertBitmap(pbs.Graphviz16);
            compNode.Controls.Add(new ControlNode { Name = "GraphViz", ModuleName = "GraphViz", Image = image, Type = typeof(ScriptWidget) });
            ComponentNodes.Add(compNode);
            DefaultComponentNode = compNode;
        }

        /// <summary>
        /// A single toolbox is created when the type initializes and is shared by every caller.
        /// </summary>
        public static Toolbox Instance = new Toolbox();

        /// <summary>
        /// Returns null when this assembly has no manifest resource with that exact name. Otherwise
        /// it returns an array sized to the stream length.
        /// </summary>
        public static byte[] ExtractResource(string filename)
        {
            using (System.IO.Stream resFilestream = Assembly.GetExecutingAssembly().GetManifestResourceStream(filename))
            {
                if (resFilestream == null) return null;
                byte[] ba = new byte[resFilestream.Length];
                resFilestream.Read(ba, 0, ba.Length);
                return ba;
            }
        }

        /// <summary>
        /// Builds a WPF BitmapSource from the locked GDI+ pixel buffer, whose pixels are read as
        /// Bgra32. For a 16x16 bitmap with a 64-byte stride, the buffer size passed is 64 * 16 =
        /// 1024 bytes.
        /// </summary>
        public static BitmapSource ConvertBitmap(System.Drawing.Bitmap bitmap)
        {
            var bitmapData = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height), System.Drawing.Imaging.ImageLockMode.ReadOnly, bitmap.PixelFormat);
            var bitmapSource = BitmapSource.Create(
                bitmapData.Width, bitmapData.Height, bitmap.HorizontalResolution, bitmap.VerticalResolution,
                System.Windows.Media.PixelFormats.Bgra32, null, bitmapData.Scan0, bitmapData.Stride * bitmapData.Height, bitmapData.Stride);
            // The lock is released only after BitmapSource.Create has read from Scan0.
            bitmap.UnlockBits(bitmapData);
            return bitmapSource;
        }

        /// <summary>
        /// Drops the node from the toolbox and its stored path from settings. The path is matched
        /// as stored, so an entry saved in a different form stays in settings.
        /// </summary>
        public void Remove(AssemblyNode node)
        {
            AssemblyNodes.Remove(node);
            Settings.Default.AssemblyList.Remove(node.Path);
        }

        public void LoadSettings()
        {
            if (Settings.Default.AssemblyList != null)
            {
                // Environment variables in each saved path are expanded before loading. A path
                // that fails to load is skipped without notice, and the remaining paths are still
                // tried.
                foreach (string path in Settings.Default.AssemblyList)
                {
                    try
                    {
                        AddAssembly(Environment.ExpandEnvironmentVariables(path), false);
                    }
                    catch (Exception) { }
                }
            }
        }

        /// <summary>
        /// Excludes abstract types, open generic definitions, non-UIElement types and types without
        /// a public parameterless constructor. For example, a UIElement subclass whose only
        /// constructor takes a string is rejected.
        /// </summary>
        private static bool IsControl(Type t)
        {
            return !t.IsAbstract &&
                   !t.IsGenericTypeDefinition &&
                   t.IsSubclassOf(typeof(System.Windows.UIElement)) &&
                   t.GetConstructor(BindingFlags.Instance | BindingFlags.Public, null, Type.EmptyTypes, null) != null;
        }
    }
}
