/*
 * DumpContent holds C# text for two Output helpers that builders append into generated classes;
 * that class must declare an iout field for the text to compile.
 */
namespace Cymevio.Scripting.Engine.Net.Builder
{
    public class CSharpQueryBuilder : BaseScriptBuilder
    {
        public CSharpQueryBuilder()
            : base(true)
        {
        }
        public static string DumpContent=@"            

private void Output(object obj) {
   iout.Output(obj);
}

private void Output(string message, object obj) {
   iout.Output(message, obj);
}
";
    }
}
