/*
 * Lazily fills a project item's Data by fetching its file from the project service and parsing it
 * as query data.
 */
using System.IO;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Data.Query;
using Cymevio.Business.Framework;

namespace Cymevio.Business.Logic
{
    public class QueryManager
    {
        #region Methods

        public void LoadItem(ProjectItem item, IProjectService ips)
        {
            ProjectItem queryItem = item;
            // Items that already hold data return early, so repeated calls never refetch or
            // reparse.
            if (queryItem.Data != null)
                return;
            Stream s = ips.GetFile(item.ModuleName, queryItem.Name);
            NQueryData ncd = new NQueryData();
            ncd.LoadQuery(s, queryItem.Name);
            queryItem.Data = ncd;
        }

        #endregion
    }
}
