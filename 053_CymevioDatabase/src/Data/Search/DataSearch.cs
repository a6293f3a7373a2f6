/*
 * Serves as the class the generated search code must provide. DoSearch walks every row of one
 * chunk. In search-only mode it copies rows into a table with the same schema. For SearchAndEdit
 * it rewrites the LastName column in place and logs each change. In edit mode the edited input
 * table is then saved through the provider unless the definition is a demo, and the returned table
 * lists old and new values instead of rows.
 */
using System;
using System.Data;
using Cymevio.Common.SystemX;
using Cymevio.Database.Provider;
using Cymevio.Database.Objects;
using Cymevio.Database.Search;

namespace Cymevio.Database.Data.Search
{
    /// <summary>
    /// Used by the code generated from the search and replace
    /// </summary>
    public class DataSearch
    {
        FuzzySearch fuzzy = new FuzzySearch();

        /// <summary>
        /// Main method called from the code generated
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="table"></param>
        /// <param name="sd"></param>
        public DataTable DoSearch(DatabaseProvider provider, DataTable table, SearchDefinition sd)
        {
            var searchValues = sd.SearchValues;
            var editValues = sd.EditValues;
            // Clone copies only the schema, so the search result starts empty with the same
            // columns as the chunk.
            var newtable = table.Clone();

            DataTable oldNewTable = null;
            if (sd.SearchType == SearchFunction.SearchAndEdit)
            {
                oldNewTable = new DataTable("OldNewTable");
                oldNewTable.Columns.Add("Field");
                oldNewTable.Columns.Add("OldValue");
                oldNewTable.Columns.Add("NewValue");
            }

            foreach (DataRow row in table.Rows)
            {
                // Because changed is fixed to true, search-only mode imports every row of the
                // chunk.
                bool changed = true;
                if (changed && sd.SearchType == SearchFunction.SearchAndEdit)
                {
                    // Snapshot taken before the edit so the loop below can compare each column
                    // against its edited value.
                    var oldVals = row.ItemArray;

                    var edit = editValues["LastName_0"];
                    row["LastName"] = StringUtil.Replace(row["LastName"].ToString(), (string)edit.OldValue, (string)edit.NewValue, StringComparison.Ordinal);

                    var newVals = row.ItemArray;

                    for (int i = 0; i < oldVals.Length; i++)
                    {
                        if (!oldVals[i].Equals(newVals[i]))
                        {
                            var newRow = oldNewTable.NewRow();
                            newRow[0] = table.Columns[i];
                            newRow[1] = oldVals[i];
                            newRow[2] = newVals[i];
                            oldNewTable.Rows.Add(newRow);

                            // Only the first differing column of a row is logged; the loop stops
                            // there.
                            break;
                        }
                    }
                }
                else if (changed)
                {
                    newtable.ImportRow(row);
                }
            }

            // The edit has already changed the rows of table in place, so saving table writes them
            // back; demo runs leave them unsaved.
            if (!sd.IsDemo && sd.SearchType == SearchFunction.SearchAndEdit)
            {
                var dtble = new DbTable(table.TableName, provider);
                provider.SaveTable(table, dtble);
            }

            if (sd.SearchType == SearchFunction.SearchAndEdit)
                return oldNewTable;
            else
                return newtable;
        }
    }
}
