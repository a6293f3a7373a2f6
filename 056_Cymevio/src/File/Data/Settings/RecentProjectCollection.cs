/*
 * List of recent projects that inherits the add and remove events of BaseCollection and adds
 * nothing else.
 */
using System;
using Cymevio.Database.Main.Data;


namespace Cymevio.File.Data.Settings
{
    [Serializable]
    public class RecentProjectCollection : BaseCollection<RecentProject>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public RecentProjectCollection()
        {
        }
    }
}
