/*
 * Opens one XmlReader per file path, in the given order, and exposes them as an enumerable.
 * Disposing it closes every reader, so callers wrap it in using and finish consuming the readers
 * first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace Cymevio.Database.Scripting.Engine
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Xml;


    internal class XmlReaderCollection : IDisposable, IEnumerable<XmlReader>
    {
        private readonly List<XmlReader> _readers = new List<XmlReader>();

        internal XmlReaderCollection(IEnumerable<string> paths)
        {
            foreach (string path in paths)
            {
                _readers.Add(XmlReader.Create(path));
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Closes all of the <see cref="XmlReader"/>s in this collection.
        /// </summary>
        public void Dispose()
        {
            // After closing, the list is emptied, so a second Dispose call finds nothing left to
            // close.
            GC.SuppressFinalize(this);
            foreach (XmlReader reader in _readers)
            {
                if (reader != null)
                    reader.Close();
            }

            _readers.Clear();
        }
        #endregion

        #region IEnumerable<XmlReader> Members

        public IEnumerator<XmlReader> GetEnumerator()
        {
            return _readers.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _readers.GetEnumerator();
        }

        #endregion
    }
}
