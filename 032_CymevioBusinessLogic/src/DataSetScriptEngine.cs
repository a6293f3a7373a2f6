/*
 * Reads a line-based dataset script into three results: variable assignments in Variables, the
 * dataset name in DataSetName, and a list of relation parameter maps in Relations. Parse clears
 * the name and relations and lets GetScriptAsLines trim each line while it collects variables and
 * the name. It then hands the trimmed lines to ParseRelations, which skips lines starting with
 * "--". BuildRelations is a separate step: it turns such maps into DataRelation objects on a
 * DataSetEx, using the list passed to it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Cymevio.Database.Data;
using Cymevio.Common.Util;

namespace Cymevio.Business.Logic
{
    public class DataSetScriptEngine
    {
        /// <summary>
        /// Parse does not clear this, so names from earlier scripts remain unless a later script
        /// assigns them again.
        /// </summary>
        public Dictionary<string, string> Variables = new Dictionary<string, string>();
        public List<Dictionary<string, string>> Relations = null;

        public void Parse(string script)
        {
            Relations = null;
          
            DataSetName = string.Empty;

            string[] dsetLines = this.GetScriptAsLines(script);
            List<Dictionary<string, string>> relations = this.ParseRelations(dsetLines);

            Relations = relations;
        }

        /// <summary>
        /// Returns the text after the first colon that follows "DataSetName" on the first
        /// non-comment line containing it, trimmed and stripped of trailing semicolons.
        /// "DataSetName: Orders;" gives "Orders". If that line has no colon, j is -1 and
        /// Substring(0) returns the whole line.
        /// </summary>
        string ParseNameFromScript(string[] dsetLines)
        {
            string ret = string.Empty;

            if (dsetLines.Length == 0)
                return ret;

            foreach (string line in dsetLines)
            {
                if (line.StartsWith("--"))
                    continue;

                int i = line.IndexOf("DataSetName", StringComparison.OrdinalIgnoreCase);
                if (i != -1)
                {
                    int j = line.IndexOf(":", i, StringComparison.OrdinalIgnoreCase);
                    ret = line.Substring(j + 1);
                    ret = ret.TrimStart();
                    ret = ret.TrimEnd();
                    ret = ret.TrimEnd(';');
                    break;
                }

            }

            return ret;
        }

        List<Dictionary<string, string>> ParseRelations(string[] dsetLines)
        {
            List<Dictionary<string, string>> ret = new List<Dictionary<string, string>>();

            if (dsetLines.Length == 0)
                return ret;

            foreach (string line in dsetLines)
            {
                if (line.StartsWith("--"))
                    continue;

                // Any line containing "Relation" anywhere, case-insensitive, is treated as a
                // relation, except comment lines.
                int i = line.IndexOf("Relation", StringComparison.OrdinalIgnoreCase);
                if (i != -1)
                {
                    // A line with no colon after the word adds no entry.
                    int j = line.IndexOf(":", i, StringComparison.OrdinalIgnoreCase);
                    if (j != -1)
                    {
                        string paramsStr = line.Substring(j + 1).TrimStart().TrimEnd();

                        StringComparer ordinalComparer = StringComparer.OrdinalIgnoreCase;
                        // Keys compare case-insensitively, so "parenttable" still matches the
                        // ParentTable lookup in BuildRelations.
                        Dictionary<string, string> paramMap = new Dictionary<string, string>(4, ordinalComparer);

                        // The map is added before it is filled, so a relation line with no
                        // key=value pairs still yields an empty map.
                        ret.Add(paramMap);

                        string[] parts = Cymevio.Common.Util.StringUtil.Split(paramsStr, ',', '"');
                        foreach (string part in parts)
                        {
                            string[] kvPairs = Cymevio.Common.Util.StringUtil.Split(part, '=','"');

                            // Parts without an "=" are dropped, and only the first two pieces are
                            // used. The same key twice on one line makes Dictionary.Add throw
                            // ArgumentException.
                            if (kvPairs.Length >= 2)
                            {
                                string key = kvPairs[0].TrimEnd();
                                string value = kvPairs[1].TrimEnd();

                                paramMap.Add(key, value);
                            }

                        }
                    }
                }

            }

            return ret;
        }

        private string[] GetScriptAsLines(string dsetText)
        {
            List<string> sLines = new List<string>();

            using (StringReader sr = new StringReader(dsetText))
            {
                string line = string.Empty;
                while ((line = sr.ReadLine()) != null)
                {
                    // Every line is trimmed on both sides and kept, comment lines included, so
                    // ParseRelations sees the lines without leading spaces.
                    string lineTrimmed = line.TrimEnd();
                    
                    lineTrimmed = lineTrimmed.TrimStart();
                    sLines.Add(lineTrimmed);

                    // Any line starting with "var" in any case counts, and the pieces from the "="
                    // split are not trimmed. "var x = 5" stores key "var x " with value " 5", and
                    // "var x=a=b" keeps only "a". A repeated key overwrites the earlier value.
                    if (lineTrimmed.StartsWith("var", StringComparison.OrdinalIgnoreCase))
                    {
                        string[] nprms = lineTrimmed.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                        if (nprms.Length > 1)
                        {
                            string varName = nprms[0];
                            string varValue = nprms[1];

                            if (Variables.ContainsKey(varName))
                            {
                                Variables[varName] = varValue;
                            }
                            else
                            {
                                Variables.Add(varName, varValue);
                            }

                        }
                    }

                    // This check includes comment lines and does not stop at the first match, so
                    // the last line mentioning DataSetName wins. Empty pieces are removed, so
                    // "DataSetName: a:b" splits into "DataSetName", " a" and "b", and the name
                    // becomes "a".
                    if (lineTrimmed.IndexOf("DataSetName", StringComparison.OrdinalIgnoreCase) != -1)
                    {
                        string[] tk = lineTrimmed.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                        if (tk.Length > 1)
                        {
                            this.DataSetName = tk[1].Trim();
                            this.DataSetName = this.DataSetName.TrimEnd(';');
                        }
                    }

                }
            }

            return sLines.ToArray();
        }



        public string DataSetName = string.Empty;

        /// <summary>
        /// Uses the list passed in, which hides the Relations field; a null list adds nothing.
        /// </summary>
        public void BuildRelations(DataSetEx dataSet, List<Dictionary<string, string>> Relations)
        {

            if (Relations != null)
            {
                int i = 1;
                foreach (Dictionary<string, string> relations in Relations)
                {
                    string parentTable = string.Empty;
                    string childTable = string.Empty;
                    string parentColumn = string.Empty;
                    string childColumn = string.Empty;
                    
                    // A missing key leaves its variable null, which concatenates as empty text in
                    // the relation name.
                    relations.TryGetValue("ParentTable", out parentTable);
                    relations.TryGetValue("ChildTable", out childTable);
                    relations.TryGetValue("ParentColumn", out parentColumn);
                    relations.TryGetValue("ChildColumn", out childColumn);
                    // Relations are named Rel_<child>_<parent><n>, with n counting from 1. For
                    // example, a first map with ParentTable=Orders and ChildTable=Lines gives
                    // Rel_Lines_Orders1. Each relation links one parent column to one child
                    // column, and the final false marks it as not nested.
                    DataRelation dr = new DataRelation("Rel_" + childTable + "_" + parentTable + i.ToString(), parentTable, childTable, new string[] { parentColumn }, new string[] { childColumn }, false);
                    dataSet.Relations.Add(dr);
                    i++;
                    
                }
            }
         }
    }
}
