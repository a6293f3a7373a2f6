/*
 * A named list of DataTemplate that XAML can declare as a collection.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace FluentTest.Helpers
{
    public class TemplateCollection:List<DataTemplate>
    { }
}
