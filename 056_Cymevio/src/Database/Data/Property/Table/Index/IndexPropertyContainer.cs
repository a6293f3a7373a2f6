/*
 * Property container subtype for indexes that adds no members of its own.
 */
using System;


namespace Cymevio.Database.Data.Property.Table.Index
{
    public class IndexPropertyContainer : BasePropertyContainer
    {
        public IndexPropertyContainer()
        {
        }
    }
}
