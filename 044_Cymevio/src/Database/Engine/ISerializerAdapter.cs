/*
 * Converts objects to strings and typed objects back from strings.
 */
namespace Cymevio.Database.Engine
{
    public interface ISerializerAdapter
    {
        string Serialize(object obj);

        T Deserialize<T>(string input);
    }
}
