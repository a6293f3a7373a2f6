/*
 * Holds the brush used as an accent's base color for view binding.
 */
using System.Diagnostics;
using System.Windows.Media;

namespace Cymevio.App.Shell.ViewModels
{
    [DebuggerDisplay("accent={Accent.Name}")]
    public class AccentItem
    {
        public Brush AccentBaseColor { get; set; }
    }
}
