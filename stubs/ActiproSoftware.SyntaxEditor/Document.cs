// Stand-in for ActiproSoftware.SyntaxEditor.Document: the edited text with undo/redo, tokens, outlining, line indicators and file I/O.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Linq;

namespace ActiproSoftware.SyntaxEditor
{
    public class Document
    {
        private string text = "";
        private List<IToken> tokens;
        private SyntaxLanguage language = new SyntaxLanguage("PlainText");

        public Document() { UndoRedo = new UndoRedoStack(this); }

        /// <summary>Raised after every change of the text (the editor shows it and raises DocumentTextChanged).</summary>
        internal event EventHandler<DocumentModificationEventArgs> TextChanged;
        internal event EventHandler LanguageLoaded;

        public string Text { get => text; set => Replace(DocumentModificationType.General, 0, text.Length, value); }
        public string Filename { get; set; }
        public bool Modified { get; set; }
        /// <summary>
        /// This flag, AutoCaseCorrectEnabled and the two parsing flags below are only stored, and
        /// nothing here reads them. Tokens are still lexed on demand when LexicalParsingEnabled is
        /// false, whereas in SyntaxEditor these flags switch the matching features.
        /// </summary>
        public bool LineModificationMarkingEnabled { get; set; }
        public bool AutoCaseCorrectEnabled { get; set; }
        public bool SemanticParsingEnabled { get; set; } = true;
        public bool LexicalParsingEnabled { get; set; } = true;
        public int TabSize { get; set; } = 4;
        public string HeaderText { get; set; }
        public string FooterText { get; set; }
        public object LanguageData { get; set; }
        public UndoRedoStack UndoRedo { get; }
        public OutliningManager Outlining { get; } = new OutliningManager();
        public LineIndicatorCollection LineIndicators { get; } = new LineIndicatorCollection();

        public SyntaxLanguage Language
        {
            get => language;
            set { language = value ?? new SyntaxLanguage("PlainText"); tokens = null; LanguageLoaded?.Invoke(this, EventArgs.Empty); }
        }

        /// <summary>Replaces length characters at offset with newText as one undoable change (line ends become CRLF unless typed in the editor).</summary>
        internal void Replace(DocumentModificationType type, int offset, int length, string newText, bool undoable = true, bool typed = false)
        {
            newText = typed ? newText : Regex.Replace(newText ?? "", "\r?\n", "\r\n");
            if (undoable) UndoRedo.Push(text);
            text = text.Substring(0, offset) + newText + text.Substring(offset + length);
            tokens = null;
            Modified = true;
            TextChanged?.Invoke(this, new DocumentModificationEventArgs(typed));
        }

        public void InsertText(DocumentModificationType type, int offset, string insert) => Replace(type, offset, 0, insert);
        public string GetSubstring(int offset, int length) => text.Substring(offset, length);

        public void LoadFile(string path) { Replace(DocumentModificationType.General, 0, text.Length, File.ReadAllText(path)); Filename = path; }
        public void SaveFile(string path, LineTerminator terminator) => File.WriteAllText(path, WithTerminator(terminator));

        /// <summary>
        /// The export type is ignored, and the text goes out as plain escaped text in one pre
        /// block. SyntaxEditor's HTML export carries the syntax highlighting.
        /// </summary>
        public void SaveFileAsHtml(string path, HtmlExportType type, LineTerminator terminator) =>
            File.WriteAllText(path, "<html><head><meta charset=\"utf-8\"><title>" + WebUtility.HtmlEncode(Filename) + "</title></head><body><pre>"
                + WebUtility.HtmlEncode(WithTerminator(terminator)) + "</pre></body></html>");

        /// <summary>
        /// The text is written in the one given font with no colours, unlike SyntaxEditor's RTF
        /// export, which keeps the highlighting. The terminator argument is not used: every LF
        /// becomes \par and CRs are dropped.
        /// </summary>
        public void SaveFileAsRtf(string path, Font font, LineTerminator terminator)
        {
            var sb = new StringBuilder(@"{\rtf1\ansi{\fonttbl{\f0 " + font.Name + @";}}\f0\fs" + (int)(font.SizeInPoints * 2) + " ");
            foreach (char c in text)
                sb.Append(c == '\n' ? @"\par" + "\n" : c == '\r' ? "" : c == '\\' || c == '{' || c == '}' ? "\\" + c : c > 127 ? @"\u" + (int)c + "?" : c.ToString());
            File.WriteAllText(path, sb.Append("}").ToString());
        }

        string WithTerminator(LineTerminator t) => text.Replace("\r\n", "\n").Replace("\n", t == LineTerminator.Newline ? "\n" : "\r\n");

        public TextStatistics GetTextStatistics() => new TextStatistics(text);

        #region Languages
        public void ResetLanguage() => Language = null;

        /// <summary>Loads a language definition: an XML file path or the XML itself; encryptionKey 0 means plain XML.</summary>
        public void LoadLanguageFromXml(string pathOrXml, int encryptionKey) =>
            LoadLanguageFromXml(pathOrXml.TrimStart().StartsWith("<") ? new MemoryStream(Encoding.UTF8.GetBytes(pathOrXml)) : (Stream)File.OpenRead(pathOrXml), encryptionKey);

        public void LoadLanguageFromXml(Stream stream, int encryptionKey)
        {
            var ms = new MemoryStream();
            stream.CopyTo(ms);
            var root = XDocument.Load(new MemoryStream(Crypt(ms.ToArray(), encryptionKey))).Root;
            // Only the root's Key attribute (or its element name) is read, and the XML is kept as
            // Definition without being compiled. The definition's lexical rules therefore never
            // take effect here, unlike in SyntaxEditor.
            Language = new Addons.Dynamic.DynamicSyntaxLanguage((string)root.Attribute("Key") ?? root.Name.LocalName) { Definition = root };
        }

        public void SaveLanguageToXml(string path, int encryptionKey)
        {
            var root = (language as Addons.Dynamic.DynamicSyntaxLanguage)?.Definition ?? new XElement("SyntaxLanguage", new XAttribute("Key", language.Key));
            File.WriteAllBytes(path, Crypt(Encoding.UTF8.GetBytes(root.ToString()), encryptionKey));
        }

        /// <summary>Key 0 leaves the bytes as they are; any other key XORs them with a stream seeded by the key.</summary>
        static byte[] Crypt(byte[] data, int key)
        {
            if (key == 0) return data;
            var rnd = new Random(key);
            return data.Select(b => (byte)(b ^ rnd.Next(256))).ToArray();
        }

        public void Reparse() => tokens = null;
        #endregion

        #region Tokens
        public TokenCollection Tokens => new TokenCollection(tokens ?? (tokens = Lex()));

        /// <summary>
        /// One fixed pattern tokenizes text in every language, and the language only decides which
        /// identifiers become NativeTypeToken. SyntaxEditor lexes by the patterns of the language
        /// definition, so token keys and boundaries here can differ from it.
        /// </summary>
        List<IToken> Lex()
        {
            var list = new List<IToken>();
            foreach (Match m in Regex.Matches(text, @"(?<W>\s+)|(?<I>[A-Za-z_]\w*)|(?<N>\d+(\.\d+)?)|(?<S>""(\\.|[^""\\])*""?|'(\\.|[^'\\])*'?)|(?<O>\{)|(?<C>\})|(?<P>.)"))
            {
                string key = m.Groups["W"].Success ? "WhitespaceToken" : m.Groups["I"].Success ? (language.IsNativeType(m.Value) ? "NativeTypeToken" : "IdentifierToken")
                    : m.Groups["N"].Success ? "NumberToken" : m.Groups["S"].Success ? "StringToken" : m.Groups["O"].Success ? "OpenCurlyBraceToken"
                    : m.Groups["C"].Success ? "CloseCurlyBraceToken" : "PunctuationToken";
                list.Add(new Token(key, m.Index, m.Length, language));
            }
            return list;
        }

        public TextStream GetTextStream(int offset) => new TextStream(this, offset);
        public TokenStream GetTokenStream(int index) => new TokenStream(Tokens, index);
        public string GetTokenText(IToken token) => text.Substring(token.StartOffset, token.Length);
        #endregion
    }

    public enum DocumentModificationType { General }
    public enum LineTerminator { CarriageReturnNewline, Newline }
    public enum HtmlExportType { ClassBased }

    /// <summary>Text snapshots: every change pushes the previous text.</summary>
    public class UndoRedoStack
    {
        private readonly Document doc;
        private readonly Stack<string> undo = new Stack<string>(), redo = new Stack<string>();
        internal UndoRedoStack(Document doc) { this.doc = doc; }
        internal event EventHandler<UndoRedoStateChangedEventArgs> StateChanged;

        public bool CanUndo => undo.Count > 0;
        public bool CanRedo => redo.Count > 0;

        internal void Push(string before) => Change(() => { undo.Push(before); redo.Clear(); });
        public void Undo() { if (CanUndo) Change(() => { redo.Push(doc.Text); doc.Replace(DocumentModificationType.General, 0, doc.Text.Length, undo.Pop(), false); }); }
        public void Redo() { if (CanRedo) Change(() => { undo.Push(doc.Text); doc.Replace(DocumentModificationType.General, 0, doc.Text.Length, redo.Pop(), false); }); }

        void Change(Action action)
        {
            bool u = CanUndo, r = CanRedo;
            action();
            StateChanged?.Invoke(this, new UndoRedoStateChangedEventArgs(u != CanUndo || r != CanRedo));
        }
    }

    public interface IToken
    {
        string Key { get; }
        int StartOffset { get; }
        int Length { get; }
        SyntaxLanguage Language { get; }
    }

    internal class Token : IToken
    {
        public Token(string key, int start, int length, SyntaxLanguage language) { Key = key; StartOffset = start; Length = length; Language = language; }
        public string Key { get; }
        public int StartOffset { get; }
        public int Length { get; }
        public SyntaxLanguage Language { get; }
    }

    public class TokenCollection : ReadOnlyCollection<IToken>
    {
        internal TokenCollection(IList<IToken> list) : base(list) { }

        /// <summary>The index of the token that contains offset.</summary>
        public int IndexOf(int offset)
        {
            for (int i = 0; i < Count; i++)
                if (offset < this[i].StartOffset + this[i].Length) return i;
            return Count - 1;
        }
    }

    /// <summary>Reads tokens backwards: ReadReverse returns the token before Position.</summary>
    public class TokenStream
    {
        private readonly TokenCollection tokens;
        internal TokenStream(TokenCollection tokens, int position) { this.tokens = tokens; Position = Math.Max(0, position); }
        public int Position { get; set; }
        public IToken ReadReverse() => tokens[--Position];
    }

    /// <summary>Walks the document token by token from an offset.</summary>
    public class TextStream
    {
        private readonly TokenCollection tokens;
        private int index;
        internal TextStream(Document doc, int offset) { tokens = doc.Tokens; Offset = offset; index = tokens.IndexOf(offset); }
        public int Offset { get; private set; }
        public IToken Token => index >= 0 ? tokens[index] : new Token("WhitespaceToken", 0, 0, null);

        public void GoToPreviousToken()
        {
            while (index >= 0 && tokens[index].StartOffset >= Offset) index--;
            Offset = index >= 0 ? tokens[index].StartOffset : 0;
        }
    }

    public class TextStatistics
    {
        private readonly string text;
        internal TextStatistics(string text) { this.text = text; }

        public void Show(IWin32Window owner, string title) =>
            MessageBox.Show(owner, string.Format("Lines: {0}\nWords: {1}\nCharacters: {2}\nNon-whitespace characters: {3}",
                text.Length == 0 ? 0 : Regex.Matches(text, "\n").Count + 1, Regex.Matches(text, @"\w+").Count, text.Length, text.Count(c => !char.IsWhiteSpace(c))), title);
    }

    #region Outlining and line indicators
    public enum OutliningMode { None, Manual, Automatic }

    public class OutliningManager
    {
        /// <summary>
        /// Mode is only stored, and no nodes are ever built from the text. SyntaxEditor's Automatic
        /// mode gets them from the language. Here nodes come only from
        /// CreateOutliningNodeFromSelection.
        /// </summary>
        public OutliningMode Mode { get; set; }
        public OutliningNode RootNode { get; } = new OutliningNode(0, int.MaxValue);
        public void Clear() => RootNode.Children.Clear();
        public void Remove(OutliningNode node, bool removeChildren)
        {
            var parent = node.Parent;
            int i = parent.Children.IndexOf(node);
            parent.Children.RemoveAt(i);
            if (!removeChildren) foreach (var c in node.Children.AsEnumerable().Reverse()) { c.Parent = parent; parent.Children.Insert(i, c); }
        }
    }

    /// <summary>A collapsible range of the text; the stand-in keeps the model (the text box shows all text).</summary>
    public class OutliningNode
    {
        internal OutliningNode(int start, int end) { StartOffset = start; EndOffset = end; }
        internal List<OutliningNode> Children { get; } = new List<OutliningNode>();
        internal OutliningNode Parent { get; set; }
        public int StartOffset { get; }
        public int EndOffset { get; }
        public bool Expanded { get; set; } = true;
        public int Count => Children.Count;
        public OutliningNode this[int index] => Children[index];
        public void ToggleExpansion() => Expanded = !Expanded;
        public void CollapseDescendants() { foreach (var c in Children) { c.Expanded = false; c.CollapseDescendants(); } }
        public void ExpandDescendants() { foreach (var c in Children) { c.Expanded = true; c.ExpandDescendants(); } }

        /// <summary>The innermost node below this one that contains offset, or null.</summary>
        public OutliningNode FindNodeRecursive(int offset)
        {
            var hit = Children.FirstOrDefault(c => offset >= c.StartOffset && offset <= c.EndOffset);
            return hit == null ? null : hit.FindNodeRecursive(offset) ?? hit;
        }

        internal OutliningNode Add(int start, int end)
        {
            var inner = Children.FirstOrDefault(c => start >= c.StartOffset && end <= c.EndOffset);
            if (inner != null) return inner.Add(start, end);
            var node = new OutliningNode(start, end) { Parent = this };
            Children.Add(node);
            return node;
        }
    }

    public class LineIndicator
    {
        public LineIndicator(string name) { Name = name; }
        public string Name { get; }
        internal int Line { get; set; }
    }

    public class BookmarkLineIndicator : LineIndicator
    {
        public const string DefaultName = "Bookmark";
        public BookmarkLineIndicator() : base(DefaultName) { }
        public bool CanNavigateTo { get; set; } = true;
    }

    /// <summary>The document's indicators, or (from a DocumentLine) the ones of one line.</summary>
    public class LineIndicatorCollection : Collection<LineIndicator>
    {
        private readonly LineIndicatorCollection all;
        internal LineIndicatorCollection() { }
        internal LineIndicatorCollection(LineIndicatorCollection all, int line) : base(all.Where(i => i.Line == line).ToList()) { this.all = all; }

        public void Add(LineIndicator indicator, int line) { indicator.Line = line; Add(indicator); }
        public int IndexOf(string name) => this.ToList().FindIndex(i => i.Name == name);
        public bool Contains(string name) => IndexOf(name) >= 0;

        public void Clear(string name)
        {
            foreach (var i in this.Where(i => i.Name == name).ToList()) { Remove(i); all?.Remove(i); }
        }
    }

    public class DocumentLine
    {
        /// <summary>
        /// Each DocumentLine holds a filtered copy of the document's indicators. Clear also removes
        /// matches from the document, but Add changes only the copy, so indicators added through a
        /// line never reach Document.LineIndicators or GotoIndicator. In SyntaxEditor, adding to a
        /// line's indicators adds them to the document.
        /// </summary>
        internal DocumentLine(Document doc, int index) { LineIndicators = new LineIndicatorCollection(doc.LineIndicators, index); }
        public LineIndicatorCollection LineIndicators { get; }
    }
    #endregion
}
