namespace Cymevio.Dashboard.Core
{
	/// <summary>
	/// Marks the widgets that draw their own border.
	/// </summary>
	public interface IComponentBorder
	{
	}
}
