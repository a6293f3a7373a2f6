/*
 * Holds an editor definition's name and view strings and round-trips it as XML through
 * SerializationUtility; an empty stream loads as a fresh T from its parameterless constructor.
 */
using System;
using System.IO;
using Cymevio.Common.Serialization;

namespace Cymevio.Business.Editing.Data
{
    [Serializable]
    public class NEntityEditor
    {

        public string Name { get; set; }
        public string EditView { get; set; }
        public string SearchView { get; set; }
        public string ItemView { get; set; }
        public string ListView { get; set; }
        public string Settings { get; set; }

        public static T Load<T>(System.IO.Stream ms)
        {
            if (ms.Length == 0) return (T)Activator.CreateInstance(typeof(T));

            return SerializationUtility.DeserializeXml<T>(ms);
        }

        public System.IO.Stream SaveAsStream<T>()
        {
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            SerializationUtility.SerializeXml<T>((T)(object)this,ms);

            // Rewound to 0 so callers can read the XML from the start.
            ms.Position = 0;

            return ms;
        }

    }

}
