namespace Cymevio.Database.Provider.Data.Database
{
    #region Using Directives

    using System;

    #endregion

    /// <summary>
    /// Typed DbData Collection.
    /// </summary>
    [Serializable]
    public class ProcedureDataCollection : DbBaseDataCollection<ProcedureData>
    {
    }
}
