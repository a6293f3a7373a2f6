/*
 * Copies a DataTable into a new DataTableEx, replacing '#' with '_' in column names. Columns of
 * type MySqlDateTime become System.DateTime columns whose values pass through
 * provider.FormatToNetDateTime; other columns keep their type and values.
 */
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using System;
using System.Data;

namespace Cymevio.Database.Enterprise.Converter.NetDataSet
{
	public class MySQLDataSetConverter : IDataSetConverter
	{
		public bool CanConvert(DatabaseProvider provider)
		{
			if ((provider != null) && provider.ProviderType == ProviderType.MySql)
			{
				return true;
			}
			return false;
		}

		public DataTable ConvertDataTable(DatabaseProvider provider, DataTable fromdt)
		{
			var dt = new DataTableEx(fromdt.TableName);
            dt.BeginLoadData();
		    dt.BeginInit();

			foreach (DataColumn column in fromdt.Columns)
			{
			    string colName = column.ColumnName.Replace('#', '_');

				// Matched by the type's name string, so a MySqlDateTime column "created#at"
				// becomes the DateTime column "created_at".
				if (column.DataType.Name.Equals("MySqlDateTime", StringComparison.Ordinal))
				{
					DataColumn newcol = new DataColumn(colName, typeof(DateTime));
					dt.Columns.Add(newcol);
					
				}
				else
				{
					var newcol = new DataColumn(colName, column.DataType);
					dt.Columns.Add(newcol);
				}
			}
            // The schema is complete before any row is copied, and rows are added between
            // BeginLoadData and EndLoadData.
            dt.EndInit();
            

			foreach (DataRow row in fromdt.Rows)
			{
				var newrow = dt.NewRow();

				foreach (DataColumn col in fromdt.Columns)
				{
					object value = row[col];

					if (col.DataType.Name.Equals("MySqlDateTime", StringComparison.Ordinal))
					{
						// Rows are indexed by the converted name, with '#' replaced by '_'.
						newrow[col.ColumnName.Replace('#', '_')] = provider.FormatToNetDateTime(value);
					}
					else
					{
						newrow[col.ColumnName.Replace('#', '_')] = value;
					}
				}

				dt.Rows.Add(newrow);
			}
            dt.EndLoadData();

			return dt;
		}
	}
}
