namespace Cymevio.Scripting.Extensions
{
    [ExtensionInfo("IO", "Input/Output Extension")]
    public class IOExtension: BaseExtension
    {
       
        /// <summary>
        /// Outputs the specified object.
        /// </summary>
        /// <param name="obj">The object.</param>
        public void Output(object obj)
        {
            // If no output service is assigned, the output is silently dropped.
            OutputService?.Output(obj);
        }
        
        /// <summary>
        /// Outputs the specified title.
        /// </summary>
        /// <param name="title">The title.</param>
        /// <param name="obj">The object.</param>
        public void Output(string title, object obj)
        {
            OutputService?.Output(title, obj);
        }        
    }
}
