namespace Cymevio.Database.Shared.Data
{
    using System.Collections.Generic;

    /// <summary>
    /// The definition for masterdetailview
    /// </summary>
    public class MasterDetailViewDefinition
    {
        /// <summary>
        /// Empty by default, and DetailsCommand starts as an empty list, so neither is null.
        /// </summary>
        public string MasterCommand { get; set; } = "";

        public List<string> DetailsCommand { get; set; } = new List<string>();

        /// <summary>
        /// Initialize MasterDetailViewDefinition object.
        /// </summary>
        /// <param name="mdviewDef"></param>
        public void Init(string mdviewDef)
        {
        }
    }
}
