using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text.RegularExpressions;
using Cymevio.Common;
using Xunit;

namespace Cymevio.Tests.Resources
{
    public class ResourceClassTests
    {
        private const BindingFlags Static = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        private static IEnumerable<Type> Types(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                return ex.Types.Where(t => t != null);
            }
        }

        /// <summary>
        /// Every member of every resource class (Resources, Images, Localized, ImageLib) of the
        /// built libraries loads from its embedded .resx and is there; an image named for a size
        /// (…16, …24, …32) has it. (The exes' own Images are read only on Windows: under Mono their
        /// WPF content attributes stop any ResourceManager on them.)
        /// </summary>
        [Fact]
        public void EveryResourceOfTheLibrariesLoads()
        {
            string bin = Path.GetDirectoryName(typeof(ImageLib).Assembly.Location);
            var faults = new List<string>();
            foreach (var type in Directory.GetFiles(bin, "Cymevio.*.dll").Select(Assembly.LoadFrom).SelectMany(Types)
                .Where(t => new[] { "Resources", "Images", "Localized", "ImageLib" }.Contains(t.Name) && t.GetProperty("ResourceManager", Static)?.PropertyType == typeof(ResourceManager)))
            {
                foreach (var p in type.GetProperties(Static).Where(p => p.PropertyType != typeof(ResourceManager) && p.PropertyType != typeof(CultureInfo)))
                {
                    try
                    {
                        object value = p.GetValue(null);
                        var size = Regex.Match(p.Name, "(16|24|32)$");
                        if (value == null || value is Image && size.Success && ((Image)value).Width != int.Parse(size.Value))
                            faults.Add(type.FullName + "." + p.Name);
                    }
                    catch (TargetInvocationException ex)
                    {
                        faults.Add(type.FullName + "." + p.Name + ": " + ex.InnerException.Message);
                    }
                }
            }
            Assert.Empty(faults);
        }

        /// <summary>
        /// A string has the text its Designer comment gives.
        /// </summary>
        [Fact]
        public void LocalizedStringHasItsText()
        {
            var localized = typeof(ImageLib).Assembly.GetType("Cymevio.Database.Core.Localized");
            Assert.Equal("Table {0} created.", localized.GetProperty("TableCreatedMsg", Static).GetValue(null));
        }
    }
}
