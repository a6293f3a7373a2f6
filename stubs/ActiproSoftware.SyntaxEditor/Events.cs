// Stand-in for ActiproSoftware.SyntaxEditor event arguments, handlers and their enums.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ActiproSoftware.SyntaxEditor
{
    public class DocumentModificationEventArgs : EventArgs
    {
        internal DocumentModificationEventArgs(bool typed) { Typed = typed; }
        internal bool Typed { get; }
    }
    public delegate void DocumentModificationEventHandler(object sender, DocumentModificationEventArgs e);

    public class UndoRedoStateChangedEventArgs : EventArgs
    {
        internal UndoRedoStateChangedEventArgs(bool enabledStatesChanged) { EnabledStatesChanged = enabledStatesChanged; }
        public bool EnabledStatesChanged { get; }
    }
    public delegate void UndoRedoStateChangedEventHandler(object sender, UndoRedoStateChangedEventArgs e);

    public class SyntaxLanguageEventArgs : EventArgs
    {
        internal SyntaxLanguageEventArgs(SyntaxLanguage language) { Language = language; }
        public SyntaxLanguage Language { get; }
    }
    public delegate void SyntaxLanguageEventHandler(object sender, SyntaxLanguageEventArgs e);

    public enum IncrementalSearchEventType { Activated, Search, Deactivated }

    public class FindReplaceResultSet
    {
        internal FindReplaceResultSet(int count) { Count = count; }
        public int Count { get; }
    }

    public class IncrementalSearchEventArgs : EventArgs
    {
        internal IncrementalSearchEventArgs(IncrementalSearchEventType type, int found) { EventType = type; ResultSet = new FindReplaceResultSet(found); }
        public IncrementalSearchEventType EventType { get; }
        public FindReplaceResultSet ResultSet { get; }
    }
    public delegate void IncrementalSearchEventHandler(object sender, IncrementalSearchEventArgs e);

    public class KeyTypedEventArgs : EventArgs
    {
        internal KeyTypedEventArgs(Keys keyData) { KeyData = keyData; }
        public Keys KeyData { get; }
    }
    public delegate void KeyTypedEventHandler(object sender, KeyTypedEventArgs e);

    public class KeyTypingEventArgs : EventArgs
    {
        public char KeyChar { get; internal set; }
    }

    public enum PasteDragDropSource { Paste, PasteComplete, DragDrop }

    /// <summary>Text about to be pasted or dropped; handlers may change Text.</summary>
    public class PasteDragDropEventArgs : EventArgs
    {
        internal PasteDragDropEventArgs(PasteDragDropSource source, IDataObject data, DragEventArgs drag, string text) { Source = source; DataObject = data; DragEventArgs = drag; Text = text; }
        public PasteDragDropSource Source { get; }
        public IDataObject DataObject { get; }
        public DragEventArgs DragEventArgs { get; }
        public string Text { get; set; }
    }
    public delegate void PasteDragDropEventHandler(object sender, PasteDragDropEventArgs e);

    /// <summary>Raised on Enter: IndentAmount (columns) is the indent the new line gets.</summary>
    public class SmartIndentEventArgs : EventArgs
    {
        internal SmartIndentEventArgs(int indent) { IndentAmount = indent; }
        public int IndentAmount { get; set; }
    }
    public delegate void SmartIndentEventHandler(object sender, SmartIndentEventArgs e);

    public class EditorViewMouseEventArgs : MouseEventArgs
    {
        internal EditorViewMouseEventArgs(MouseEventArgs e) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta) { }
    }
    public delegate void EditorViewMouseEventHandler(object sender, EditorViewMouseEventArgs e);

    public class Trigger
    {
        internal Trigger(string key) { Key = key; }
        public string Key { get; }
    }

    public class TriggerEventArgs : EventArgs
    {
        internal TriggerEventArgs(Trigger trigger) { Trigger = trigger; }
        public Trigger Trigger { get; }
    }
    public delegate void TriggerEventHandler(object sender, TriggerEventArgs e);

    /// <summary>
    /// Only FourWay is defined here, while the library's split type enum also offers other split
    /// layouts.
    /// </summary>
    public enum SyntaxEditorSplitType { FourWay }

    public class ContextMenuRequestEventArgs : EventArgs { public Point MenuLocation { get; internal set; } }
    /// <summary>
    /// These argument classes carry no data in this stub, unlike the library's versions, which
    /// expose details of the event they report.
    /// </summary>
    public class AutoReplaceEventArgs : EventArgs { }
    public class CodeSnippetEventArgs : EventArgs { }
    public class CodeSnippetFieldEventArgs : EventArgs { }
    public class CutCopyDragEventArgs : EventArgs { }
    public class IndicatorEventArgs : EventArgs { }
    public class SelectionEventArgs : EventArgs { }
    public class SyntaxEditorSplitEventArgs : EventArgs { }
}
