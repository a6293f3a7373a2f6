/*
 * Standalone class, not derived from any property container, with only an empty constructor.
 */
using System;


namespace Cymevio.Database.Data.Property.Table.Index
{
    public class MySQLIndexPropertyContainer
    {
        public MySQLIndexPropertyContainer()
        {
        }
    }
}
