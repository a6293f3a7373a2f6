using Cymevio.Database.Provider.Parser;

namespace Cymevio.Scripting.Engine.Renderer 
{
	/// <summary>
	/// Summary description for RendererHelper.
	/// </summary>
	public class RendererHelper
	{
		/// <summary>
		/// The class has no members.
		/// </summary>
		public RendererHelper()
		{
		}
	}
}
