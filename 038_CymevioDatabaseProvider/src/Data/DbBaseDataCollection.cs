namespace Cymevio.Database.Provider.Data
{
    #region Using Directives

    using System;

    #endregion

    /// <summary>
    /// The db data collection.
    /// </summary>
    /// <typeparam name="T">DbData</typeparam>
    [Serializable]
    public class DbBaseDataCollection<T> : DbBaseCollection<DbBaseData>
    {
        #region Public Indexers

        /// <summary>
        /// The this[string name].
        /// </summary>
        /// <param name="name">
        /// The name.
        /// </param>
        /// <returns>
        /// the database object.
        /// </returns>
        public DbBaseData this[string name]
        {
            // Linear search for the first item whose Name matches exactly, with case counting.
            // Returns null when none matches.
            get
            {
                foreach (var item in this)
                {
                    if (item.Name == name)
                    {
                        return item;
                    }
                }

                return null;
            }

            set
            {
                // Replaces only the first item with that name. When no item matches, nothing is
                // added.
                for (int i = 0; i < this.Count; i++)
                {
                    if (base[i].Name == name)
                    {
                        base[i] = value;
                        return;
                    }
                }
            }
        }

        #endregion
    }
}
