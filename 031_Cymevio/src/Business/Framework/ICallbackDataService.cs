namespace Cymevio.Business.Framework
{
    /// <summary>
    /// Summary description for ICallbackDataService.
    /// </summary>
    public class ICallbackDataService
	{
		/// <summary>
		/// Declared as a class despite its interface-style name; it has no members.
		/// </summary>
		public ICallbackDataService()
		{
		}
	}
}
