// Stand-in for Stimulsoft.Report.Dictionary: the report's data sources and relations, bound to the registered data.
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using Stimulsoft.Report;

namespace Stimulsoft.Report.Dictionary
{
    public enum StiDataSourceSynchronizationMode { Synchronize }

    public abstract class StiDataSource
    {
        public string Name { get; set; }
    }

    /// <summary>A table of registered data; NameInSource is "DataName.TableName".</summary>
    public class StiDataTableSource : StiDataSource
    {
        public StiDataTableSource(string nameInSource, string name) { NameInSource = nameInSource; Name = name; }
        public string NameInSource { get; set; }
    }

    public class StiDataSourcesCollection : Collection<StiDataSource>
    {
        public StiDataSource this[string name] => this.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));
    }

    public class StiDataRelation
    {
        public StiDataRelation(string nameInSource, StiDataSource parentSource, StiDataSource childSource, string[] parentColumns, string[] childColumns)
        {
            Name = NameInSource = nameInSource;
            ParentSource = parentSource; ChildSource = childSource; ParentColumns = parentColumns; ChildColumns = childColumns;
        }
        public string Name { get; set; }
        public string NameInSource { get; set; }
        public StiDataSource ParentSource { get; set; }
        public StiDataSource ChildSource { get; set; }
        public string[] ParentColumns { get; set; }
        public string[] ChildColumns { get; set; }
    }

    public class StiDataRelationsCollection : Collection<StiDataRelation>
    {
        public StiDataRelation this[string name] => this.FirstOrDefault(r => r.Name == name || r.NameInSource == name);
    }

    public class StiDictionary
    {
        private readonly StiReport report;
        internal StiDictionary(StiReport report) { this.report = report; }

        public StiDataSourcesCollection DataSources { get; } = new StiDataSourcesCollection();
        public StiDataRelationsCollection Relations { get; } = new StiDataRelationsCollection();

        public void Synchronize() => Synchronize(StiDataSourceSynchronizationMode.Synchronize);

        /// <summary>Adds a data source for every registered table and a relation for every DataSet relation not yet known.</summary>
        public void Synchronize(StiDataSourceSynchronizationMode mode)
        {
            // The data sources added here carry no column list, whereas Stimulsoft's Synchronize
            // also builds each source's columns from its table.
            foreach (var reg in report.RegisteredData)
            {
                var tables = reg.Value is DataSet ds ? ds.Tables.Cast<DataTable>() : new[] { reg.Value as DataTable };
                foreach (var t in tables.Where(t => t != null))
                    if (DataSources[t.TableName] == null)
                        DataSources.Add(new StiDataTableSource(reg.Key + "." + t.TableName, t.TableName));
                if (reg.Value is DataSet set)
                    foreach (DataRelation r in set.Relations)
                        if (Relations[r.RelationName] == null)
                            Relations.Add(new StiDataRelation(r.RelationName, DataSources[r.ParentTable.TableName], DataSources[r.ChildTable.TableName],
                                r.ParentColumns.Select(c => c.ColumnName).ToArray(), r.ChildColumns.Select(c => c.ColumnName).ToArray()));
            }
        }

        /// <summary>The registered table behind a data source name, or null.</summary>
        internal DataTable GetTable(string sourceName)
        {
            if (string.IsNullOrEmpty(sourceName)) return null;
            string inSource = (DataSources[sourceName] as StiDataTableSource)?.NameInSource ?? sourceName;
            int dot = inSource.IndexOf('.');
            string dataName = dot < 0 ? inSource : inSource.Substring(0, dot), tableName = dot < 0 ? sourceName : inSource.Substring(dot + 1);
            foreach (var reg in report.RegisteredData)
            {
                if (reg.Value is DataTable dt && (reg.Key == dataName || dt.TableName == tableName)) return dt;
                if (reg.Value is DataSet ds && (reg.Key == dataName || dot < 0) && ds.Tables.Contains(tableName)) return ds.Tables[tableName];
            }
            foreach (var reg in report.RegisteredData)
                if (reg.Value is DataSet ds && ds.Tables.Contains(sourceName)) return ds.Tables[sourceName];
            return null;
        }
    }
}
