/*
 * Declares an internal JavaScript class whose only constructor does nothing.
 */
namespace Cymevio.Database.Query.Editor
{
	class JavaScript
    {
        public JavaScript()
        {

        }
    }
}
