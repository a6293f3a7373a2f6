/*
 * View styles where View, Grid and Tabular are aliases sharing Table's value of zero, so they
 * compare equal.
 */
namespace Cymevio.Database.Provider{
    using Cymevio.Database.Provider.Data.Common;
    using System.Windows.Forms;
    using SharpMap.Forms;
    using Cymevio.Common.Data;

    public enum DataViewStyle
    {
        Table = 0,
        Tree = 1,
        View = Table, Grid = Table, Tabular = Table
    }
}
