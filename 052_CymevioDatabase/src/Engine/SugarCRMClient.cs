/*
 * Declares a client whose constructor and Open take no action.
 */
namespace Cymevio.Database.Engine;

internal class SugarCRMClient : Base.BaseDataClient
{
    public SugarCRMClient()
    {
    }

    public override void Open(string connStr)
    {
    }
}
