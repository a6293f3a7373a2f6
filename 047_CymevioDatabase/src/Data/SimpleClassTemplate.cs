namespace Cymevio.Database.Data
{
    /// <summary>
    /// Class for a code template
    /// </summary>
    public class SimpleClassTemplate
    {
        /// <summary>
        /// Empty template type with no members or behaviour yet.
        /// </summary>
        public SimpleClassTemplate()
        {
        }
    }
}
