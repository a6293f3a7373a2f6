/*
 * Empty class in the Base namespace; it declares no members or behavior.
 */
using Cymevio.Database.Resources;

namespace Cymevio.Database.Data.Base
{
    public class BaseDataContainer
    {
    }
}
