/*
 * An attribute that keeps an editor's name and title; its type and canAddMultiple arguments are
 * accepted but not stored.
 */
namespace Cymevio.Database.Main.Controls
{
    public class EditorAttribute : System.Attribute
    {
        public EditorAttribute(System.Type type, string name, string title, bool canAddMultiple)
        {
            Name = name;
            Title = title;
        }

        public string Name { get; set; }
        public string Title { get; set; }


    }
}
