/*
 * Declares HostInfoData, an empty class with only a parameterless constructor.
 */
namespace Cymevio.Database.Objects
{
    public class HostInfoData
    {
        public HostInfoData()
        {
        }
    }
}
