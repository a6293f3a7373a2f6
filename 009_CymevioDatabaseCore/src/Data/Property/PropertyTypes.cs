/*
 * Declares the PropertyTypes enum, whose only member, General, has the value zero.
 */
namespace Cymevio.Database.Core.Data.Property
{
    public enum PropertyTypes { General = 0 }
}
