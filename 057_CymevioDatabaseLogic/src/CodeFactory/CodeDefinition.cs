/*
 * Declares an empty public class with no fields or methods.
 */
namespace Cymevio.Database.Logic.CodeFactory
{
    public class CodeDefinition
    {
    }
}
