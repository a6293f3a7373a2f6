/*
 * This is a serializable typed collection of ViewData, with all behaviour inherited.
 */
namespace Cymevio.Database.Provider.Data.Database
{
    using System;

    [Serializable]
    public class ViewDataCollection : DbBaseDataCollection<ViewData>
    {
    }
}
