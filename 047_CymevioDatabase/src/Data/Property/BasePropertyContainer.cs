/*
 * Holds a named bag of objects keyed by string, which subclasses fill with their property groups;
 * it has no logic beyond storing the dictionary and the name.
 */
namespace Cymevio.Database.Data.Property
{
    public class BasePropertyContainer
    {
        /// <summary>
        /// Keys are unique: Dictionary.Add throws ArgumentException on a repeated key, so each key
        /// can be added only once.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, object> items = new System.Collections.Generic.Dictionary<string, object>();
        private string containerName = string.Empty;
        /// <summary>
        /// Constructor
        /// </summary>
        public BasePropertyContainer()
        {
        }

        public System.Collections.Generic.Dictionary<string, object> Items
        {
            get
            {
                return items;
            }
            set
            {
                items = value;
            }
        }   

        /// <summary>
        /// Gets or sets the name of the property container.
        /// </summary>
        /// <value>The name</value>
        public string ContainerName
        {
            get
            {
                return containerName;
            }
            set
            {
                containerName = value;
            }
        }
    }
}
