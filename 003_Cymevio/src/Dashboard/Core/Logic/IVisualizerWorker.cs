namespace Cymevio.Dashboard.Core.Logic
{
	/// <summary>
	/// Marks the background workers that load a widget's data.
	/// </summary>
	public interface IVisualizerWorker
	{
	}
}
