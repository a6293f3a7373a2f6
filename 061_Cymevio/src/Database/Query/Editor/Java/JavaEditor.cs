/*
 * Declares an internal JavaEditor class whose only constructor does nothing.
 */
namespace Cymevio.Database.Query.Editor.Java
{
	class JavaEditor
    {
        public JavaEditor()
        {

        }
    }
}
