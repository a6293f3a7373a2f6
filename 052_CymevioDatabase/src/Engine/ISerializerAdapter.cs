/*
 * Contract turning objects into strings and strings back into typed objects.
 */
namespace Cymevio.Database.Engine
{
	public interface ISerializerAdapter
	{
		string Serialize(object obj);

		T Deserialize<T>(string input);
	}
}
