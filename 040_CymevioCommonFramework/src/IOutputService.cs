namespace Cymevio.Common.Framework
{
    /// <summary>
    /// Output window of the script editors: text and objects written by a script, and plots.
    /// </summary>
    public interface IOutputService
    {
        void Output(object obj);
        void Output(string message, object obj);
        void StartPlot(int width, int height);
        void VisualizePlot(string filePath);
    }
}
