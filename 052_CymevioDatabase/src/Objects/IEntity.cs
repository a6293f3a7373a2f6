/*
 * Contract for objects identified by a settable Guid Id.
 */
using System;

namespace Cymevio.Database.Objects
{
	public interface IEntity
	{
		Guid Id { get; set; }
	}
}
