// Stand-in for ActiproSoftware.SyntaxEditor IntelliPrompt (member list, smart tags, parameter info, code snippets): plain models.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace ActiproSoftware.SyntaxEditor
{
    [Flags]
    public enum IntelliPromptTypeMemberFlags { Static = 1, Instance = 2, AllMemberTypes = 4, AllAccessTypes = 8 }

    [Flags]
    public enum IntelliPromptNamespaceAndTypeFlags { NamespacesAndTypes = 1, Public = 2 }

    public class IntelliPrompt
    {
        internal IntelliPrompt(SyntaxEditor editor) { SmartTag = new IntelliPromptSmartTag(editor); CodeSnippets = new IntelliPromptCodeSnippets(editor); }
        public bool DropShadowEnabled { get; set; }
        public IntelliPromptMemberList MemberList { get; } = new IntelliPromptMemberList();
        public IntelliPromptSmartTag SmartTag { get; }
        public IntelliPromptParameterInfo ParameterInfo { get; } = new IntelliPromptParameterInfo();
        public IntelliPromptCodeSnippets CodeSnippets { get; }
    }

    public class IntelliPromptMemberListItem
    {
        public IntelliPromptMemberListItem(string text, int imageIndex, object tag) { Text = text; ImageIndex = imageIndex; Tag = tag; }
        public string Text { get; set; }
        public int ImageIndex { get; set; }
        public string Description { get; set; }
        public object Tag { get; set; }
    }

    /// <summary>The items of the member list (the stand-in shows no popup: Show only marks it visible).</summary>
    public class IntelliPromptMemberList : Collection<IntelliPromptMemberListItem>
    {
        internal const int NamespaceImageIndex = 22;
        public IntelliPromptMemberListItem SelectedItem { get; set; }
        internal bool Visible { get; private set; }
        /// <summary>
        /// Empty in this stub, unlike the library, which resets the member list's allowed
        /// characters to their defaults.
        /// </summary>
        public void ResetAllowedCharacters() { }
        public void Show() { Visible = Count > 0; SelectedItem = Count > 0 ? this[0] : null; }

        /// <summary>Adds the members of type (by name, once) that the flags select.</summary>
        public void AddReflectionForTypeMembers(Type type, IntelliPromptTypeMemberFlags flags)
        {
            var binding = BindingFlags.Public | BindingFlags.FlattenHierarchy;
            if ((flags & IntelliPromptTypeMemberFlags.AllAccessTypes) != 0) binding |= BindingFlags.NonPublic;
            if ((flags & IntelliPromptTypeMemberFlags.Static) != 0) binding |= BindingFlags.Static;
            if ((flags & IntelliPromptTypeMemberFlags.Instance) != 0) binding |= BindingFlags.Instance;
            foreach (var m in type.GetMembers(binding).Where(m => !(m is MethodBase mb && mb.IsSpecialName)).GroupBy(m => m.Name))
                Add(new IntelliPromptMemberListItem(m.Key, -1, m.First()));
        }

        /// <summary>Adds the types directly in each named namespace and the namespaces just below it.</summary>
        public void AddReflectionForAssemblyNamespacesAndTypes(Assembly[] assemblies, IntelliPromptNamespaceAndTypeFlags[] flags, StringCollection namespaceNames, string[] excludedTypes, bool unused)
        {
            var seen = new HashSet<string>(this.Select(i => i.Text));
            for (int a = 0; a < assemblies.Length; a++)
            {
                Type[] types;
                try { types = assemblies[a].GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (string ns in namespaceNames)
                    foreach (var t in types.Where(t => t.Namespace != null && ((flags[a] & IntelliPromptNamespaceAndTypeFlags.Public) == 0 || t.IsPublic)))
                    {
                        if (excludedTypes?.Contains(t.FullName) == true) continue;
                        if (t.Namespace == ns && !t.IsNested && seen.Add(t.Name)) Add(new IntelliPromptMemberListItem(t.Name, -1, t));
                        else if (t.Namespace.StartsWith(ns + "."))
                        {
                            string sub = t.Namespace.Substring(ns.Length + 1).Split('.')[0];
                            if (seen.Add(sub)) Add(new IntelliPromptMemberListItem(sub, NamespaceImageIndex, ns + "." + sub));
                        }
                    }
            }
        }
    }

    public class SmartTag
    {
        public SmartTag(string key, Image image, string description) { Key = key; Image = image; Description = description; }
        public string Key { get; }
        public Image Image { get; }
        public string Description { get; }
    }

    /// <summary>The active smart tag and its screen bounds (next to the end of its text range).</summary>
    public class IntelliPromptSmartTag
    {
        private readonly SyntaxEditor editor;
        internal IntelliPromptSmartTag(SyntaxEditor editor) { this.editor = editor; }
        public bool ClearOnDocumentModification { get; set; }
        public bool MultipleSmartTagsEnabled { get; set; }
        public SmartTag ActiveSmartTag { get; private set; }
        public Rectangle Bounds { get; private set; }

        /// <summary>
        /// MultipleSmartTagsEnabled is never read here: each Add replaces the active tag, while the
        /// library can keep several smart tags when that option is on.
        /// </summary>
        public void Add(SmartTag tag, TextRange range)
        {
            ActiveSmartTag = tag;
            var p = editor.PointToScreen(editor.GetPositionFromCharIndex(Math.Max(0, Math.Min(range.EndOffset, editor.TextLength - 1))));
            Bounds = new Rectangle(p.X, p.Y, 16, editor.Font.Height);
        }

        public void Hide() => ActiveSmartTag = null;
    }

    public class IntelliPromptParameterInfo
    {
        public StringCollection Info { get; } = new StringCollection();
        internal bool Visible { get; private set; }
        internal int Offset { get; private set; }
        /// <summary>
        /// No popup is shown in this stub, unlike the library, which displays the parameter info
        /// tip; Show only records the offset and marks the info visible when Info has entries.
        /// </summary>
        public void Show(int offset) { Offset = offset; Visible = Info.Count > 0; }
    }

    /// <summary>
    /// Activation here inserts the expanded text in one step, unlike the library, which starts an
    /// editing session over the snippet's fields.
    /// </summary>
    public class IntelliPromptCodeSnippets
    {
        private readonly SyntaxEditor editor;
        internal IntelliPromptCodeSnippets(SyntaxEditor editor) { this.editor = editor; }

        /// <summary>Expands the snippet at the caret, with each literal replaced by its default.</summary>
        public void Activate(CodeSnippet snippet) => editor.SelectedView.Type(snippet.Expand());
    }

    public class CodeSnippetFolder { }

    /// <summary>A code snippet of a Visual Studio .snippet file.</summary>
    public class CodeSnippet
    {
        public string Title { get; private set; }
        internal string Code { get; private set; }
        internal Dictionary<string, string> Defaults { get; } = new Dictionary<string, string>();

        public static CodeSnippet[] LoadFromXml(string path) =>
            XDocument.Load(path).Descendants().Where(e => e.Name.LocalName == "CodeSnippet").Select(e =>
            {
                var s = new CodeSnippet { Title = e.Descendants().FirstOrDefault(x => x.Name.LocalName == "Title")?.Value, Code = e.Descendants().FirstOrDefault(x => x.Name.LocalName == "Code")?.Value ?? "" };
                foreach (var lit in e.Descendants().Where(x => x.Name.LocalName == "Literal" || x.Name.LocalName == "Object"))
                    s.Defaults[lit.Elements().FirstOrDefault(x => x.Name.LocalName == "ID")?.Value ?? ""] = lit.Elements().FirstOrDefault(x => x.Name.LocalName == "Default")?.Value ?? "";
                return s;
            }).ToArray();

        internal string Expand() =>
            System.Text.RegularExpressions.Regex.Replace(Code, @"\$(\w*)\$", m => m.Groups[1].Value.Length == 0 ? "$" : Defaults.TryGetValue(m.Groups[1].Value, out var d) ? d : "");
    }
}
