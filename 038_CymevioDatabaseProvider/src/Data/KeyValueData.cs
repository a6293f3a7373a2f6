/*
 * A serializable pair that links a string key to a value of any type.
 */
namespace Cymevio.Database.Provider.Data
{
    using System;

    [Serializable]
    public class KeyValueData
    {
        /// <summary>
        /// Key starts as "" rather than null.
        /// </summary>
        private string key = string.Empty;
        /// <summary>
        /// The value stays null until it is assigned. Because it is typed as object, value types
        /// are boxed when stored.
        /// </summary>
        private object value;

        public string Key
        {
            get
            {
                return this.key;
            }
            set
            {
                this.key = value;
            }
        }

        public object Value
        {
            get
            {
                return this.value;
            }
            set
            {
                this.value = value;
            }
        }
    }
}
