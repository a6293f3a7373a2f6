/*
 * Collection marked as a Node type. Both constructors and Init set that type, and Init also flags
 * it as a data object with child items and clears its SubItems.
 */
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Mongo.Data;


namespace Cymevio.Database.Objects
{
    public class DbNode : DbCollection
    {
		public DbNode() : base()
		{
			DbObjectType = DbObjectType.Node;
		}

		public DbNode(string docName, DatabaseProvider provider) : base(docName, provider)
		{
			DbObjectType = DbObjectType.Node;
		}
		public override void Init()
		{
			base.IsDataObject = true;
			DbObjectType = DbObjectType.Node;
			HasChildItems = true;
			Image = ImageLib.Table16;
			SubItems.Clear();
		}
	}
}
