/*
 * GetData hands back its text argument unchanged as the data value.
 */
using Cymevio.Business.Framework;
using Cymevio.Database.Provider;

namespace Cymevio.Dashboard.Core.Logic
{
    public class DataProvider
    {
        public object GetData(IProjectService ips, DatabaseProvider provider, string text)
        {
            return text;
        }
    }
}
