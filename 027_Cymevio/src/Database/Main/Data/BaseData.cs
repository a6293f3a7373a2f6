/*
 * Serializable base object carrying a Guid identity that starts as Guid.Empty and is hidden from
 * property grids by Browsable(false).
 */
using System;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Shared;
using System.ComponentModel;

namespace Cymevio.Database.Main.Data
{
	[Serializable()]
    public class BaseData
    {
        private Guid identity = Guid.Empty;

        [Category("General"), Browsable(false)]
        public Guid Identity
        {
            get { return this.identity; }
            set { this.identity = value; }
        }
    }
}
