/*
 * Empty class in the Base namespace; it declares no members or behavior.
 */
namespace Cymevio.Database.Data.Base
{
    public class BaseDataCollection
    {
    }
}
