/*
 * Options for how mapped data is serialized and where it is stored.
 */
namespace Cymevio.Database.Data.Mapping
{
	public enum Serialization
	{
		Default,
		Xml,
		Json,
		Bson,
		Binary,
		Custom
	}

	public enum Storage
	{
		Default,
		Blob
	}
}
