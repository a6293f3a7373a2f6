/*
 * Holds a named bag of properties: a dictionary of untyped values keyed by string, plus a
 * container name. Both start empty and both can be replaced through their setters.
 */
using System.Collections.Generic;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Core.Data.Property
{
    public class BasePropertyContainer
    {
        private string containerName = string.Empty;


        /// <summary>
        /// Keys follow Dictionary rules, so Add throws on a duplicate key while the indexer
        /// overwrites the existing value.
        /// </summary>
        private Dictionary<string, object> items = new Dictionary<string, object>();
        public Dictionary<string, object> Items
        {
            get { return items; }
            set { items = value; }
        }

        public string ContainerName
        {
            get { return containerName; }
            set { containerName = value; }
        }

        public BasePropertyContainer()
        {
        }
    }
}
