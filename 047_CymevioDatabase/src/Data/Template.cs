namespace Cymevio.Database.Data
{
    /// <summary>
    /// Class for a code template
    /// </summary>
    public class Template
    {
        /// <summary>
        /// Empty template type with no members or behaviour yet.
        /// </summary>
        public Template()
        {
        }
    }
}
