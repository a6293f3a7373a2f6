// Stand-in for the WPF Toolkit's data visualization (compile only): the Chart control 010 ChartDesignComponentWpf places in its XAML.
namespace System.Windows.Controls.DataVisualization.Charting
{
    public class Chart : Control
    {
    }
}
