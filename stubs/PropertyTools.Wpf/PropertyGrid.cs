// Stand-in for PropertyTools (WPF; compile only): PropertyGrid.SelectedObject (026 PropertiesWindow) and the FontFamilySelector annotation (003).
using System;
using System.Windows.Controls;

namespace PropertyTools.Wpf
{
    public class PropertyGrid : Control
    {
        public object SelectedObject { get; set; }
    }
}

namespace PropertyTools.DataAnnotations
{
    // Marks a string property as a font family name.
    [AttributeUsage(AttributeTargets.Property)]
    public class FontFamilySelectorAttribute : Attribute
    {
    }
}
