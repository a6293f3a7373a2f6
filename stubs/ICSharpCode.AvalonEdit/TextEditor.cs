// Stand-in for AvalonEdit (WPF; compile only, WPF doesn't run under Mono): TextEditor is a plain multi-line TextBox, and highlighting definitions are looked up by name only.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using ICSharpCode.AvalonEdit.Highlighting;

[assembly: XmlnsDefinition("http://icsharpcode.net/sharpdevelop/avalonedit", "ICSharpCode.AvalonEdit")]

namespace ICSharpCode.AvalonEdit
{
    public class TextEditor : TextBox
    {
        public TextEditor()
        {
            AcceptsReturn = true;
            AcceptsTab = true;
            VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
        }

        /// <summary>
        /// This is only stored here; the real editor shows a line-number margin when it is true.
        /// </summary>
        public bool ShowLineNumbers { get; set; }

        public IHighlightingDefinition SyntaxHighlighting { get; set; }

        public new event EventHandler TextChanged;

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            TextChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace ICSharpCode.AvalonEdit.Document
{
    internal static class Namespace
    {
    }
}

namespace ICSharpCode.AvalonEdit.Highlighting
{
    public interface IHighlightingDefinition
    {
        string Name { get; }
    }

    public class HighlightingManager
    {
        readonly Dictionary<string, IHighlightingDefinition> definitions = new Dictionary<string, IHighlightingDefinition>(StringComparer.OrdinalIgnoreCase);

        public static HighlightingManager Instance { get; } = new HighlightingManager();

        /// <summary>
        /// Any name gets a cached definition here, while the real manager returns null for a name
        /// it does not know.
        /// </summary>
        public IHighlightingDefinition GetDefinition(string name)
        {
            if (!definitions.TryGetValue(name, out var definition))
                definitions[name] = definition = new Definition(name);
            return definition;
        }

        class Definition : IHighlightingDefinition
        {
            public Definition(string name)
            {
                Name = name;
            }

            public string Name { get; }
        }
    }
}

namespace ICSharpCode.AvalonEdit.Highlighting.Xshd
{
    internal static class Namespace
    {
    }
}
