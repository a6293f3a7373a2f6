using System;

namespace Cymevio.Dashboard.Controls
{
    /// <summary>
    /// The frame around a widget's visualizer: shows the loading state and errors.
    /// </summary>
    public interface IComponentVisualizer
    {
        void BeginLoad();

        void EndLoad();

        void OnError(Exception exp);
    }
}
