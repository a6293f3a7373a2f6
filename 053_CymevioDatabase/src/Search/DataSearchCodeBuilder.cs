/*
 * Assembles the C# source text of a DataSearch class whose DoSearch method walks every row of a
 * table. A row matches while totalResult stays true. A plain search copies matching rows into a
 * clone of the table. For SearchAndEdit, the replace code edits matching rows in place, and each
 * edited row logs one field change into OldNewTable. Unless IsDemo is set, the edited table is
 * saved through the provider.
 */
using System;
using System.Data;
using System.Collections.Generic;

namespace Cymevio.Database.Search
{
public class SearchCodeBuilder
{
    private readonly string _searchExp;
    private readonly string _replaceExp;
    private readonly string _Methods;

    /// <summary>
    /// The header ends just inside the foreach, so the search text placed after it sees row,
    /// svalues, repList, sd, provider and fuzzy.
    /// </summary>
    private readonly string sclassCodeHeader = @"
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Data;
using System.Threading;
using Cymevio.Database.Provider;
using Cymevio.Database.Objects;
using Cymevio.Database.Search;

namespace Cymevio.Database.Data.Search
{
public class DataSearch
               {
                    private FuzzySearch fuzzy = new FuzzySearch();
                    public DataTable DoSearch(DatabaseProvider provider, DataTable table, SearchDefinition sd)
                    {
                        Dictionary<string, object> svalues = sd.SearchValues;
                        Dictionary<string, EditData> repList = sd.EditValues;
                        DataTable copyTable = table.Clone();
                        
                        DataTable OldNewTable = null;
                        if (sd.SearchType == Cymevio.Database.Search.SearchFunction.SearchAndEdit)
                        {
                            OldNewTable = new DataTable(""OldNewTable"");
                            OldNewTable.Columns.Add(""Field"");
                            OldNewTable.Columns.Add(""OldValue"");
                            OldNewTable.Columns.Add(""NewValue"");
                        }
                        
                        //Go To Rows
                        foreach (DataRow row in table.Rows)
                        {
                            bool totalResult =true;
                        ";

    /// <summary>
    /// The footer snapshots the row's values before the replace code runs. The bottom part compares
    /// against this snapshot.
    /// </summary>
    private readonly string sclassCodeFooter = @"
                            if(totalResult && sd.SearchType == Cymevio.Database.Search.SearchFunction.SearchAndEdit)
                            {
                             var rowBeforeValues = row.ItemArray;
//Edit Code Begin
                            ";

    /// <summary>
    /// The loop breaks at the first changed column, so each edited row adds at most one OldNewTable
    /// entry. This part closes DoSearch but leaves the class and namespace open for the extra
    /// methods.
    /// </summary>
    private readonly string sclassBottom = @"

//Edit Code End         
                                        var rowAfterValues = row.ItemArray;
                                        for(int i=0;i< rowBeforeValues.Length; i++)
                                        {
                                            if(rowBeforeValues[i].Equals(rowAfterValues[i]) == false)
                                            {
                                                var oldnewRow = OldNewTable.NewRow();
                                                oldnewRow[0] = table.Columns[i];
                                                oldnewRow[1] = rowBeforeValues[i];
                                                oldnewRow[2] = rowAfterValues[i];
                                                OldNewTable.Rows.Add(oldnewRow);
                                                //copyTable.ImportRow(row); //Chnaged
                                                break;
                                            }
                                        }
                                } 
                                else if(totalResult)
                                {
                                    copyTable.ImportRow(row);
                                }

                        }//forend
           
                        if (sd.IsDemo == false && sd.SearchType == Cymevio.Database.Search.SearchFunction.SearchAndEdit)
                        {
                            DbTable dbt = new DbTable(table.TableName, provider);
                            provider.SaveTable(table, dbt);
                        }
                        
                        if (sd.SearchType == Cymevio.Database.Search.SearchFunction.SearchAndEdit)
                        {
                            return OldNewTable;
                        }
                        return copyTable;  

                    }//endofmethod    

                ";

    public SearchCodeBuilder(string searchExp, string replaceExp, string methods)
    {
        _searchExp = searchExp;
        _replaceExp = replaceExp;
        _Methods = methods;
    }

    public override string ToString()
    {
        // Example: searchExp "x > 1" becomes "totalResult =x > 1;". With an empty searchExp
        // nothing is inserted, so totalResult stays true and every row matches.
        string exp = "totalResult =" + _searchExp + ";";
        if (_searchExp == string.Empty)
            exp = string.Empty;
        // The text is built in this order: header, search assignment, footer, replace code,
        // bottom, extra methods. The two closing braces close the DataSearch class and then the
        // namespace.
        return sclassCodeHeader + exp + sclassCodeFooter + _replaceExp + sclassBottom + _Methods + "}" + "}";
    }
}
}
