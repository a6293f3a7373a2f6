using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace ICSharpCode.XamlDesigner
{
    /// <summary>
    /// The assemblies whose controls the designer places (the built-in widgets and the libraries
    /// added to the toolbox). XAML naming one of them by assembly name finds it even when it was
    /// loaded from a file path.
    /// </summary>
    public class MyTypeFinder
    {
        public static readonly MyTypeFinder Instance = new MyTypeFinder();

        private readonly List<Assembly> assemblies = new List<Assembly>();

        private MyTypeFinder()
        {
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) =>
            {
                string name = new AssemblyName(e.Name).Name;
                return assemblies.Find(a => a.GetName().Name == name);
            };
        }

        public void RegisterAssembly(Assembly assembly)
        {
            if (!assemblies.Contains(assembly))
                assemblies.Add(assembly);
        }
    }

    public class BitmapButton : Button
    {
    }

    public static class ExtensionMethods
    {
        /// <summary>
        /// The data context of the element the event started on, e.g. the list entry clicked.
        /// </summary>
        public static object GetDataContext(this RoutedEventArgs e)
        {
            var element = e.OriginalSource as FrameworkElement;
            return element == null ? null : element.DataContext;
        }
    }
}
