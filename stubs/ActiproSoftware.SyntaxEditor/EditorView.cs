// Stand-in for ActiproSoftware.SyntaxEditor.EditorView (SelectedView), Selection and Caret: editing commands on the editor's text box.
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor.Commands;

namespace ActiproSoftware.SyntaxEditor
{
    public enum LocationToPositionAlgorithm { BestFit }

    public struct TextRange
    {
        public TextRange(int startOffset, int endOffset) { StartOffset = startOffset; EndOffset = endOffset; }
        public int StartOffset { get; }
        public int EndOffset { get; }
    }

    public class DocumentPosition
    {
        internal DocumentPosition(int line, int character) { Line = line; Character = character; }
        public int Line { get; }
        public int Character { get; }
    }

    public class Caret
    {
        private readonly SyntaxEditor ed;
        internal Caret(SyntaxEditor ed) { this.ed = ed; }
        public int Offset { get => ed.SelectionStart + ed.SelectedText.Length; set => ed.Select(Math.Min(value, ed.TextLength), 0); }
        public DocumentPosition DocumentPosition
        {
            get { int line = ed.SelectedView.LineOf(Offset); return new DocumentPosition(line, Offset - ed.SelectedView.LineStart(line)); }
        }
    }

    public class Selection
    {
        private readonly SyntaxEditor ed;
        internal Selection(SyntaxEditor ed) { this.ed = ed; }
        public int StartOffset { get => ed.SelectionStart; set { int end = EndOffset; ed.Select(Math.Min(value, end), Math.Abs(end - value)); } }
        public int EndOffset => ed.SelectionStart + ed.SelectedText.Length;
        public int FirstOffset => ed.SelectionStart;
        public int Length => ed.SelectedText.Length;
        public void SelectAll() => ed.SelectAll();
    }

    public class IncrementalSearch
    {
        private readonly SyntaxEditor ed;
        internal IncrementalSearch(SyntaxEditor ed) { this.ed = ed; }
        public string FindText { get; internal set; } = "";
        public bool SearchUp { get; private set; }
        internal bool Active { get; private set; }

        /// <summary>Starts an incremental search: typed characters extend FindText and select the next match.</summary>
        public void PerformSearch(bool searchUp)
        {
            if (Active && searchUp == SearchUp) { Search(true); return; }
            SearchUp = searchUp; Active = true; FindText = "";
            ed.RaiseIncrementalSearch(IncrementalSearchEventType.Activated, 0);
        }

        internal void Search(bool next)
        {
            string text = ed.Document.Text;
            int from = ed.SelectionStart + (next ? (SearchUp ? -1 : 1) : 0), at = -1;
            if (FindText.Length > 0)
                at = SearchUp ? (from < 0 ? -1 : text.LastIndexOf(FindText, Math.Min(text.Length - 1, from + FindText.Length - 1), StringComparison.OrdinalIgnoreCase))
                              : text.IndexOf(FindText, Math.Min(from, text.Length), StringComparison.OrdinalIgnoreCase);
            if (at >= 0) ed.Select(at, FindText.Length);
            ed.RaiseIncrementalSearch(IncrementalSearchEventType.Search, at >= 0 ? 1 : 0);
        }

        internal void Deactivate() { Active = false; ed.RaiseIncrementalSearch(IncrementalSearchEventType.Deactivated, 0); }
    }

    public class FindReplace
    {
        internal FindReplace(SyntaxEditor ed) { IncrementalSearch = new IncrementalSearch(ed); }
        public IncrementalSearch IncrementalSearch { get; }
    }

    public class EditorView
    {
        private readonly SyntaxEditor ed;

        internal EditorView(SyntaxEditor ed) { this.ed = ed; Selection = new Selection(ed); FindReplace = new FindReplace(ed); }

        public Selection Selection { get; }
        public FindReplace FindReplace { get; }
        public string SelectedText => ed.SelectedText;
        public DocumentLine CurrentDocumentLine => new DocumentLine(ed.Document, LineOf(ed.Caret.Offset));
        /// <summary>
        /// This always gives the document's language. SyntaxEditor gives the language at the caret,
        /// which can differ in a document that mixes languages.
        /// </summary>
        public SyntaxLanguage GetCurrentLanguageForContext() => ed.Document.Language;
        public TextStatistics GetTextStatisticsForSelectedText() => new TextStatistics(SelectedText);
        public void RaiseEditCommand(EditCommand command) => command.Execute(ed);
        public int LocationToOffset(Point location, LocationToPositionAlgorithm algorithm) => ed.GetCharIndexFromPosition(location);

        public void GoToLine(int line) { ed.Caret.Offset = LineStart(Math.Max(0, line)); ed.ScrollToCaret(); }

        public OutliningNode CreateOutliningNodeFromSelection(string key) =>
            Selection.Length == 0 ? null : ed.Document.Outlining.RootNode.Add(Selection.FirstOffset, Selection.EndOffset);

        #region Text helpers
        string Text => ed.Document.Text;
        internal int LineOf(int offset) => Text.Take(Math.Min(offset, Text.Length)).Count(c => c == '\n');

        internal int LineStart(int line)
        {
            int o = 0;
            for (int i = 0; i < line; i++) { o = Text.IndexOf('\n', o); if (o < 0) return Text.Length; o++; }
            return o;
        }

        int LineEnd(int line)
        {
            int s = LineStart(line), e = Text.IndexOf('\n', s);
            if (e < 0) e = Text.Length;
            return e > s && Text[e - 1] == '\r' ? e - 1 : e;
        }

        /// <summary>Replaces a range and selects the new text (or puts the caret after it).</summary>
        internal void Replace(int start, int length, string text, bool select = false)
        {
            text = Regex.Replace(text, "\r?\n", "\r\n");
            ed.Document.Replace(DocumentModificationType.General, start, length, text);
            if (select) ed.Select(start, text.Length);
            else ed.Select(start + text.Length, 0);
        }

        internal void Type(string text) => Replace(Selection.FirstOffset, Selection.Length, text ?? "");

        /// <summary>Applies map to the lines the selection touches (the caret line when nothing is selected).</summary>
        void EditLines(Func<string[], string[]> map)
        {
            int first = LineOf(Selection.FirstOffset), last = LineOf(Selection.EndOffset);
            if (last > first && Selection.EndOffset == LineStart(last)) last--;
            int s = LineStart(first), e = LineEnd(last);
            Replace(s, e - s, string.Join("\r\n", map(Regex.Split(Text.Substring(s, e - s), "\r?\n"))), true);
        }

        void EachLine(Func<string, string> map) => EditLines(lines => lines.Select(map).ToArray());
        void EditSelection(Func<string, string> map) { if (Selection.Length > 0) Replace(Selection.FirstOffset, Selection.Length, map(SelectedText), true); }
        string Spaces => new string(' ', ed.Document.TabSize);
        #endregion

        #region Editing commands
        public void CommentLines() => EachLine(l => ed.Document.Language.LineComment + l);

        public void UncommentLines()
        {
            string c = ed.Document.Language.LineComment;
            EachLine(l => l.TrimStart().StartsWith(c) ? l.Substring(0, l.IndexOf(c)) + l.Substring(l.IndexOf(c) + c.Length) : l);
        }

        public void Indent() => EachLine(l => "\t" + l);
        public void Outdent() => EachLine(l => l.StartsWith("\t") ? l.Substring(1) : l.Substring(Math.Min(ed.Document.TabSize, l.Length - l.TrimStart(' ').Length)));
        public void TabifySelectedLines() => EachLine(l => { int n = l.Length - l.TrimStart(' ').Length; return new string('\t', n / ed.Document.TabSize) + l.Substring(n - n % ed.Document.TabSize); });
        public void UntabifySelectedLines() => EachLine(l => { int n = l.Length - l.TrimStart('\t').Length; return string.Concat(Enumerable.Repeat(Spaces, n)) + l.Substring(n); });
        public void ConvertSpacesToTabs() => EditSelection(s => s.Replace(Spaces, "\t"));
        public void ConvertTabsToSpaces() => EditSelection(s => s.Replace("\t", Spaces));
        public void TrimTrailingWhitespace() => EachLine(l => l.TrimEnd());
        public void DeleteBlankLines() => EditLines(lines => lines.Where(l => l.Trim().Length > 0).DefaultIfEmpty("").ToArray());
        public void DuplicateLine() => EditLines(lines => lines.Concat(lines).ToArray());

        public void DeleteLine()
        {
            int line = LineOf(ed.Caret.Offset), s = LineStart(line), e = LineStart(line + 1);
            if (e == Text.Length && !Text.EndsWith("\n") && s > 0) s = LineEnd(line - 1);
            Replace(s, e - s, "");
        }

        public void TransposeLines()
        {
            int line = LineOf(ed.Caret.Offset);
            if (LineStart(line + 1) >= Text.Length && !Text.EndsWith("\n")) return;
            int s = LineStart(line), e = LineEnd(line + 1);
            var two = Regex.Split(Text.Substring(s, e - s), "\r?\n");
            Replace(s, e - s, two[1] + "\r\n" + two[0]);
        }

        public void TransposeCharacters()
        {
            int o = ed.Caret.Offset;
            if (o <= 0 || o >= Text.Length) return;
            Replace(o - 1, 2, Text[o].ToString() + Text[o - 1]);
        }

        public void TransposeWords()
        {
            var words = Regex.Matches(Text, @"\w+").Cast<Match>().ToList();
            int i = words.FindLastIndex(w => w.Index <= ed.Caret.Offset);
            if (i < 0 || i + 1 >= words.Count) return;
            Match a = words[i], b = words[i + 1];
            Replace(a.Index, b.Index + b.Length - a.Index, b.Value + Text.Substring(a.Index + a.Length, b.Index - a.Index - a.Length) + a.Value);
        }

        public void ChangeCharacterCasing(CharacterCasing casing) => EditSelection(s =>
            casing == CharacterCasing.Upper ? s.ToUpper() : casing == CharacterCasing.Lower ? s.ToLower() : CultureInfo.CurrentCulture.TextInfo.ToTitleCase(s.ToLower()));

        public void ToggleCharacterCasing() => EditSelection(s => new string(s.Select(c => char.IsUpper(c) ? char.ToLower(c) : char.ToUpper(c)).ToArray()));

        public void DeleteHorizontalWhitespace()
        {
            if (Selection.Length > 0) { EditSelection(s => Regex.Replace(s, "[ \t]+", "")); return; }
            int o = ed.Caret.Offset, s0 = o, e0 = o;
            while (s0 > 0 && (Text[s0 - 1] == ' ' || Text[s0 - 1] == '\t')) s0--;
            while (e0 < Text.Length && (Text[e0] == ' ' || Text[e0] == '\t')) e0++;
            Replace(s0, e0 - s0, "");
        }

        public void Delete()
        {
            if (Selection.Length > 0) Type("");
            else if (ed.Caret.Offset < Text.Length) Replace(ed.Caret.Offset, Text.Substring(ed.Caret.Offset).StartsWith("\r\n") ? 2 : 1, "");
        }

        public void InsertFile(string path) => Type(File.ReadAllText(path));

        public void CopyToClipboard() { if (Selection.Length > 0) Clipboard.SetText(SelectedText); }
        public void CutToClipboard() { CopyToClipboard(); Type(""); }
        public void CopyAndAppendToClipboard() { if (Selection.Length > 0) Clipboard.SetText((Clipboard.ContainsText() ? Clipboard.GetText() : "") + SelectedText); }
        public void CutAndAppendToClipboard() { CopyAndAppendToClipboard(); Type(""); }
        public void PasteFromClipboard() => ed.PasteData(Clipboard.GetDataObject());

        public void GotoNextLineIndicator(string name) => GotoIndicator(name, 1);
        public void GotoPreviousLineIndicator(string name) => GotoIndicator(name, -1);

        /// <summary>Moves the caret to the next (or previous) line with such an indicator, wrapping around.</summary>
        void GotoIndicator(string name, int step)
        {
            var lines = ed.Document.LineIndicators.Where(i => i.Name == name && (i as BookmarkLineIndicator)?.CanNavigateTo != false).Select(i => i.Line).Distinct().OrderBy(l => l).ToList();
            if (lines.Count == 0) return;
            int cur = LineOf(ed.Caret.Offset);
            int target = step > 0 ? lines.Where(l => l > cur).DefaultIfEmpty(lines.First()).First() : lines.Where(l => l < cur).DefaultIfEmpty(lines.Last()).Last();
            GoToLine(target);
        }
        #endregion
    }
}
