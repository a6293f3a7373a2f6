/*
 * Holds a saved search: its conditions, edit conditions, target tables and connections, name and
 * file path, serialized by XmlSerializer with runtime-only members marked XmlIgnore. GetExpression
 * emits one line of C# text per condition, and GetSearchValues builds the svalues dictionary that
 * those lines index by "FieldName_Id". Both walk the same Conditions list, so the keys line up
 * only if the list is unchanged between the two calls. GetEditExpression and GetEditValues pair up
 * the same way over EditConditions.
 */
#region

using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using Cymevio.Common.Data;
using Cymevio.Common.SystemX;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;

#endregion

namespace Cymevio.Database.Search {
    [Serializable]
    public class SearchDefinition : DbObject, IFileInfo {
        /// <summary>
        /// Filled by GetEditValues and not serialized.
        /// </summary>
        [XmlIgnore] public Dictionary<string, EditData> EditValues = new Dictionary<string, EditData>();
        string _FilePath = string.Empty;
        byte[] _FilterExpression;
        string _Name = string.Empty;
        bool _SearchAndReplace;
        SearchFunction _SearchType;
        List<EditCondition> _Replaces = new List<EditCondition>();
        List<SearchCondition> conditions = new List<SearchCondition>();
        List<string> connections = new List<string>();
        bool fullTextSearch;
        bool fuzzySearch;
        double fuzzyness = 5;

        [XmlIgnore] public object Instance;

        [XmlIgnore] public Type InstanceType;

        [XmlIgnore] public string LastExpression = string.Empty;

        string queryCmd = string.Empty;
        QuickSearch search = new QuickSearch();
        /// <summary>
        /// Filled by GetSearchValues and not serialized, so it has to be rebuilt after a saved
        /// search is loaded.
        /// </summary>
        [XmlIgnore] public Dictionary<string, object> SearchValues = new Dictionary<string, object>();
        string tableName = string.Empty;
        List<string> tables = new List<string>();

        public bool IsDemo { get; set; }
        public bool IsDirty { get; set; }

        public string QueryCommand {
            get => queryCmd;
            set => queryCmd = value;
        }

        public SearchFunction SearchType {
            get => _SearchType;
            set => _SearchType = value;
        }

        public bool SearchAndReplace {
            get => _SearchAndReplace;
            set => _SearchAndReplace = value;
        }

        /// <summary>
        /// FullTextSearch, FuzzySearch and Fuzziness are XmlIgnore, so they go back to their field
        /// defaults when a saved search is loaded.
        /// </summary>
        [XmlIgnore]
        public bool FullTextSearch {
            get => fullTextSearch;
            set => fullTextSearch = value;
        }

        [XmlIgnore]
        public bool FuzzySearch {
            get => fuzzySearch;
            set => fuzzySearch = value;
        }

        [XmlIgnore]
        public double Fuzziness {
            get => fuzzyness;
            set => fuzzyness = value;
        }

        public QuickSearch Search {
            get => search;
            set => search = value;
        }

        public string TableName {
            get => tableName;
            set => tableName = value;
        }

        public List<string> Tables {
            get => tables;
            set => tables = value;
        }

        public List<string> Connections {
            get => connections;
            set => connections = value;
        }

        // Combination of conditions
        public List<SearchCondition> Conditions {
            get => conditions;
            set => conditions = value;
        }

        public List<EditCondition> EditConditions {
            get => _Replaces;
            set => _Replaces = value;
        }

        public byte[] FilterSettingAsByteArray {
            get => _FilterExpression;
            set => _FilterExpression = value;
        }

        public string Name {
            get => _Name;
            set => _Name = value;
        }

        public string FilePath {
            get => _FilePath;
            set => _FilePath = value;
        }

        public string GetExpression() {
            var builder = new StringBuilder();

            // Each condition's text carries its own && or || joiner, so lines are appended with no
            // separator other than the line break from AppendLine.
            foreach (var condition in Conditions) {
                var condAsText = condition.GetExpression();
                builder.AppendLine(condAsText);
            }

            return builder.ToString();
        }

        public string GetEditExpression() {
            var builder = new StringBuilder();
            // Edit expressions are numbered from 1 in list order.
            var count = 1;
            foreach (var replace in EditConditions) {
                var cond = replace.GetEditExpression(count);
                builder.AppendLine(cond);
                count++;
            }

            return builder.ToString();
        }

        public Dictionary<string, object> GetSearchValues() {
            var svalues = new Dictionary<string, object>();
            // Dictionary.Add throws on a repeated key, so two conditions with the same FieldName
            // and Id, for example both left at Id -1, fail here.
            foreach (var condition in Conditions)
                svalues.Add(condition.FieldName + "_" + condition.Id, condition.GetSearchValue());

            // The result is also kept in SearchValues for later reads.
            SearchValues = svalues;
            return svalues;
        }

        public Dictionary<string, EditData> GetEditValues() {
            var editValues = new Dictionary<string, EditData>();
            foreach (var replace in EditConditions) {
                var edata = new EditData();
                // Uses the same FieldName_Id key rule and duplicate-key throw as GetSearchValues;
                // each entry pairs the old search value with the replacement text.
                edata.OldValue = replace.GetSearchValue();
                edata.NewValue = replace.NewValueAsStr;
                editValues.Add(replace.FieldName + "_" + replace.Id, edata);
            }

            EditValues = editValues;
            return editValues;
        }
    }
}
