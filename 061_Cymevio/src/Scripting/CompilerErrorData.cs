namespace Cymevio.Scripting
{
    /// <summary>
    /// A compiler error of a script, as the script engines and editors report it.
    /// </summary>
    public class CompilerErrorData : Cymevio.Database.Query.Engine.CompilerErrorData
    {
        public CompilerErrorData(string fileName, int line, int column, string errorNumber, string errorText)
            : base(fileName, line, column, errorNumber, errorText)
        {
        }
    }
}
