/*
 * Maps each WPF MessageBoxResult to the NMessageBoxResult member of the same name.
 */
namespace Cymevio.Common.Framework.Data
{
	public static class MessageBoxHelper
	{
		public static NMessageBoxResult GetNMessageBoxResult(System.Windows.MessageBoxResult result)
		{
			switch(result)
			{
				case (System.Windows.MessageBoxResult.OK):
				return NMessageBoxResult.OK;
				case (System.Windows.MessageBoxResult.No):
				return NMessageBoxResult.No;
				case (System.Windows.MessageBoxResult.Cancel):
				return NMessageBoxResult.Cancel;
				case (System.Windows.MessageBoxResult.Yes):
				return NMessageBoxResult.Yes;
				case (System.Windows.MessageBoxResult.None):
				return NMessageBoxResult.None;
				// Reached only for values outside the five named WPF results, which then count as
				// OK.
				default:return NMessageBoxResult.OK ;
			}
		}
	}
}
