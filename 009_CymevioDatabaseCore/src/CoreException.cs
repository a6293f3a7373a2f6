using System;
using System.Data.Common;
namespace Cymevio.Database.Core
{
	/// <summary>
	/// Exception pro CoreManager
	/// </summary>
	public class CoreException : System.Exception
	{
		/// <summary>
		/// Carries no message or inner exception, so a catch site sees only the type.
		/// </summary>
		public CoreException()
		{
		}
	}
}
