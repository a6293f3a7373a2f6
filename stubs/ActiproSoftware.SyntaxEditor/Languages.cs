// Stand-in for ActiproSoftware SyntaxEditor languages, add-ons (.Addons.*), edit commands (.Commands) and WinUICore menus.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Linq;

namespace ActiproSoftware.SyntaxEditor
{
    public enum CodeSnippetTypes { Expansion }

    /// <summary>A language: its key and line comment. IntelliPrompt services are not offered (Supported is false).</summary>
    public class SyntaxLanguage
    {
        private static readonly Dictionary<string, string> Comments = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
            { { "SQL", "--" }, { "VBNET", "'" }, { "PYTHON", "#" }, { "RUBY", "#" }, { "LISP", ";" } };

        internal SyntaxLanguage(string key) { Key = key; }
        public string Key { get; }
        internal virtual string LineComment => Comments.TryGetValue(Key, out var c) ? c : "//";
        internal virtual bool IsNativeType(string word) => false;

        /// <summary>
        /// These members are not virtual in this stub, so even CSharpSyntaxLanguage reports no
        /// IntelliPrompt support and its Show methods do nothing, unlike the library's .NET
        /// language add-ons, which provide member lists, parameter info and quick info.
        /// </summary>
        public bool IntelliPromptCodeSnippetsSupported => false;
        public bool IntelliPromptMemberListSupported => false;
        public bool IntelliPromptParameterInfoSupported => false;
        public bool IntelliPromptQuickInfoSupported => false;
        public bool ShowIntelliPromptInsertSnippetPopup(SyntaxEditor editor, string title, CodeSnippetTypes types) => false;
        public void IntelliPromptCompleteWord(SyntaxEditor editor) { }
        public void ShowIntelliPromptMemberList(SyntaxEditor editor) { }
        public void ShowIntelliPromptParameterInfo(SyntaxEditor editor) { }
        public void ShowIntelliPromptQuickInfo(SyntaxEditor editor) { }
    }
}

namespace ActiproSoftware.SyntaxEditor.Addons.Dynamic
{
    /// <summary>A language loaded from an XML definition (root attribute Key, optional LineComment).</summary>
    public class DynamicSyntaxLanguage : SyntaxLanguage
    {
        internal DynamicSyntaxLanguage(string key) : base(key) { }
        internal XElement Definition { get; set; }
        internal override string LineComment => (string)Definition?.Attribute("LineComment") ?? base.LineComment;
    }
}

namespace ActiproSoftware.SyntaxEditor.Addons.CSharp
{
    public class CSharpSyntaxLanguage : SyntaxLanguage
    {
        private static readonly HashSet<string> Native = new HashSet<string>
            { "bool", "byte", "char", "decimal", "double", "short", "int", "long", "object", "sbyte", "float", "string", "ushort", "uint", "ulong", "void" };
        public CSharpSyntaxLanguage() : base("C#") { }
        internal override bool IsNativeType(string word) => Native.Contains(word);
    }
}

namespace ActiproSoftware.SyntaxEditor.Addons.VB
{
    public class VBSyntaxLanguage : SyntaxLanguage
    {
        public VBSyntaxLanguage() : base("VBNET") { }
    }
}

namespace ActiproSoftware.SyntaxEditor.Addons.DotNet.Dom
{
    /// <summary>The assemblies a .NET language resolves types from.</summary>
    public class DotNetProjectResolver : IDisposable
    {
        internal List<string> References { get; } = new List<string>();
        public string CachePath { get; set; }
        public void AddExternalReferenceForMSCorLib() => AddExternalReference(typeof(object).Assembly.Location);
        public void AddExternalReference(string path) { if (!References.Contains(path)) References.Add(path); }
        /// <summary>
        /// Empty in this stub, unlike the library, which prunes outdated files from the cache at
        /// CachePath; references are also only kept as paths, and no cache is built from them.
        /// </summary>
        public void PruneCache() { }
        public void Dispose() => References.Clear();
    }
}

namespace ActiproSoftware.SyntaxEditor.Commands
{
    public abstract class EditCommand
    {
        internal abstract void Execute(SyntaxEditor editor);
    }

    public class ToggleMacroRecordingCommand : EditCommand { internal override void Execute(SyntaxEditor e) => e.Macro.Toggle(); }
    public class PauseResumeMacroRecordingCommand : EditCommand { internal override void Execute(SyntaxEditor e) => e.Macro.Paused = !e.Macro.Paused; }
    public class CancelMacroRecordingCommand : EditCommand { internal override void Execute(SyntaxEditor e) => e.Macro.Cancel(); }
    public class RunMacroCommand : EditCommand { internal override void Execute(SyntaxEditor e) => e.SelectedView.Type(e.Macro.Recorded); }
}

namespace ActiproSoftware.WinUICore
{
    /// <summary>A menu item drawn with the image (ImageIndex) of its OwnerDrawContextMenu's ImageList.</summary>
    public class OwnerDrawMenuItem : MenuItem
    {
        public OwnerDrawMenuItem() { OwnerDraw = true; }
        public OwnerDrawMenuItem(string text) : base(text) { OwnerDraw = true; }
        public OwnerDrawMenuItem(string text, int imageIndex, EventHandler onClick, Shortcut shortcut, object tag) : base(text, onClick, shortcut)
        {
            OwnerDraw = true; ImageIndex = imageIndex; Tag = tag;
        }
        public int ImageIndex { get; set; } = -1;

        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            var size = e.Graphics.MeasureString(Text, SystemInformation.MenuFont);
            e.ItemWidth = (int)size.Width + 24;
            e.ItemHeight = Text == "-" ? 5 : Math.Max(20, (int)size.Height + 4);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (Text == "-") { e.Graphics.DrawLine(SystemPens.ControlDark, e.Bounds.Left + 22, e.Bounds.Top + 2, e.Bounds.Right, e.Bounds.Top + 2); return; }
            var images = (GetContextMenu() as OwnerDrawContextMenu)?.ImageList;
            if (images != null && ImageIndex >= 0 && ImageIndex < images.Images.Count) e.Graphics.DrawImage(images.Images[ImageIndex], e.Bounds.Left + 2, e.Bounds.Top + 2);
            TextRenderer.DrawText(e.Graphics, Text, SystemInformation.MenuFont, new Point(e.Bounds.Left + 22, e.Bounds.Top + 2), e.ForeColor);
        }
    }

    public class OwnerDrawContextMenu : ContextMenu
    {
        public ImageList ImageList { get; set; }
    }
}
