/*
 * Gives an entity a settable Guid identifier.
 */
using System;

namespace Cymevio.Database.Objects
{
    public interface IEntity
    {
        Guid Id { get; set; }
    }
}
