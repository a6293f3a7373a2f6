using System.Collections.Generic;
using System.Data;

namespace Cymevio.Business.Framework
{
    /// <summary>
    /// What the widgets of an open dashboard ask of it: the values of its parameter widgets, its
    /// data sets and a redraw of every widget. The dashboard's DashboardManager implements it.
    /// </summary>
    public interface IDashboardService : IDataSetProvider
    {
        Dictionary<string, string> GetPrameters();

        DataSet GetDataSet(string dsName, Dictionary<string, string> paramsDic, bool demo);

        void RefreshAll();
    }
}
