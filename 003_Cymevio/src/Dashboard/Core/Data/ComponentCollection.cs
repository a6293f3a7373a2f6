/*
 * Collection of dashboard components that adds lookup by Id. Each lookup is a linear scan that
 * stops at the first match.
 */
using System;
using Cymevio.Common.Collection;

namespace Cymevio.Dashboard.Core.Data
{
	public class ComponentCollection : BaseCollection<BaseDComponent>
	{

		public BaseDComponent GetById(Guid Id)
		{
			foreach (BaseDComponent com in this)
			{
				if (com.Id == Id)
				{
					return com;
				}
			}
			// Returns null when no component has the Id.
			return null;
		}

		/// <summary>
		/// Runs the same scan as GetById, but only reports whether a match exists.
		/// </summary>
		public bool Contains(Guid Id)
		{
			foreach (BaseDComponent com in this)
			{
				if (com.Id == Id)
				{
					return true;
				}
			}
			return false;
		}
	}
}
