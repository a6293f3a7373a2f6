/*
 * Represents a diagram as a database object, setting its object type on construction and
 * optionally its name.
 */
using Cymevio.Database.Provider;
using Cymevio.Database.Objects;

namespace Cymevio.Database.Provider.Data
{
	public class DbDiagram : DbObject
	{
		public DbDiagram()
		{
			DbObjectType = DbObjectType.DbDiagram;
		}

		public DbDiagram( string name ) 
		{
			this.Name = name;
			DbObjectType = DbObjectType.DbDiagram;
		}
	}
}
