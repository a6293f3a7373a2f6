/*
 * Holds one DataSet for a data page, read and written as XML that carries its schema, so tables
 * and column types survive a round trip. NewDataSet disposes the old set before replacing it.
 */
using System;
using System.Data;
using System.IO;

namespace Cymevio.Database.Base
{
    /// <summary>
    /// A data page of a project: a DataSet kept as XML with its schema.
    /// </summary>
    public class DataSetProvider : IDisposable
    {
        public DataSet TheDataSet { get; private set; } = new DataSet();

        public void NewDataSet(string nameSpace, string name)
        {
            TheDataSet.Dispose();
            TheDataSet = new DataSet(name) { Namespace = nameSpace };
        }

        public void Load(Stream stream)
        {
            TheDataSet.Clear();
            TheDataSet.ReadXml(stream, XmlReadMode.ReadSchema);
            // Loaded rows become Unchanged, so only later edits count as changes.
            TheDataSet.AcceptChanges();
        }

        public void AddTable(DataTable table)
        {
            TheDataSet.Tables.Add(table);
        }

        public Stream SaveToStream()
        {
            var stream = new MemoryStream();
            TheDataSet.WriteXml(stream, XmlWriteMode.WriteSchema);
            // Rewound so the caller reads from the start.
            stream.Position = 0;
            return stream;
        }

        public void Dispose()
        {
            TheDataSet.Dispose();
        }
    }
}
