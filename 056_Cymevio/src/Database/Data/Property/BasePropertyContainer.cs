/*
 * Base for all property containers here: a string-keyed dictionary of objects plus a container
 * name, both replaceable through public setters.
 */
using System.Collections.Generic;
using Cymevio.Database.Provider.Data;


namespace Cymevio.Database.Data.Property
{
    public class BasePropertyContainer
    {
        /// <summary>
        /// Subclasses fill this with Dictionary.Add, so each key must be unique and non-null or the
        /// add throws.
        /// </summary>
        private Dictionary<string, object> items = new Dictionary<string,object>();

        private string containerName = string.Empty;


        public BasePropertyContainer()
        {
        }

        public Dictionary<string, object> Items
        {
            get { return items; }
            // Replacing the dictionary drops any entry a subclass Init already added, and a null
            // value makes later adds throw.
            set { items = value; }
        }

        public string ContainerName
        {
            get { return containerName; }
            set { containerName = value; }
        }
    }
}
