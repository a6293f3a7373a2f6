// Stand-in for NQuery: Query/DataContext (tables and relations of a DataSet), Binding, and the SyntaxEditor integrations (NQuery.UI).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using ActiproSoftware.SyntaxEditor;

namespace NQuery
{
    /// <summary>The tables (and relations) a query can use.</summary>
    public class DataContext
    {
        internal List<DataTable> Tables { get; } = new List<DataTable>();
        internal List<DataRelation> Relations { get; } = new List<DataRelation>();

        public void AddTablesAndRelations(DataSet dataSet)
        {
            Tables.AddRange(dataSet.Tables.Cast<DataTable>());
            Relations.AddRange(dataSet.Relations.Cast<DataRelation>());
        }
    }

    public abstract class Evaluatable
    {
        public DataContext DataContext { get; set; }
    }

    /// <summary>
    /// Query here has no query text, compile or execute members; the real NQuery Query parses and
    /// runs SQL over its DataContext.
    /// </summary>
    public class Query : Evaluatable { }
}

namespace NQuery.Runtime
{
    /// <summary>Base of the names a query can bind to.</summary>
    public abstract class Binding { }
}

namespace NQuery.Symbols { internal static class SymbolsNamespace { } }

namespace NQuery.UI
{
    /// <summary>After "table." is typed in the editor, fills its member list with the table's columns.</summary>
    public abstract class ActiproIntegration
    {
        private SyntaxEditor editor;

        public Evaluatable Evaluatable { get; set; }
        /// <summary>
        /// Only EnableAutoPopupAfterDot is read in this stub, while the real integration acts on
        /// each of these flags.
        /// </summary>
        public bool EnableAutoPopupAfterCharacter { get; set; } = true;
        public bool EnableAutoPopupAfterDot { get; set; } = true;
        public bool EnableAutoPopupAfterParenthesis { get; set; } = true;
        public bool EnableAutoReplace { get; set; } = true;

        public SyntaxEditor SyntaxEditor
        {
            get => editor;
            set
            {
                if (editor != null) editor.TriggerActivated -= OnTrigger;
                editor = value;
                if (editor != null) editor.TriggerActivated += OnTrigger;
            }
        }

        void OnTrigger(object sender, TriggerEventArgs e)
        {
            var tables = Evaluatable?.DataContext?.Tables;
            if (!EnableAutoPopupAfterDot || tables == null) return;
            int dot = editor.Caret.Offset - 1;
            string name = Regex.Match(editor.Document.Text.Substring(0, Math.Max(0, dot)), @"\w+$").Value;
            var table = tables.FirstOrDefault(t => string.Equals(t.TableName, name, StringComparison.OrdinalIgnoreCase));
            if (table == null) return;
            var list = editor.IntelliPrompt.MemberList;
            list.Clear();
            foreach (DataColumn c in table.Columns) list.Add(new IntelliPromptMemberListItem(c.ColumnName, -1, c));
            list.Show();
        }
    }

    public class ActiproSQLIntegration : ActiproIntegration { }

    public class ActiproJSONIntegration : ActiproIntegration { }
}
