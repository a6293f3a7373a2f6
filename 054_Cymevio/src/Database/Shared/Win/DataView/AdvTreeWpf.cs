/*
 * A WPF TreeView subclass that adds no behavior of its own.
 */
using System.Windows.Controls;

namespace Cymevio.Database.Shared.Win.DataView
{
    public class AdvTreeWpf : TreeView
    {
        public AdvTreeWpf()
        {
        }
    }
}
