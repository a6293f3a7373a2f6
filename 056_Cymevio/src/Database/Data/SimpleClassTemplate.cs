using Cymevio.Database.Resources;

namespace Cymevio.Database.Data
{
    /// <summary>
    /// The class acts as a template for all other structures in Cymevio.
    /// </summary>
    public class SimpleClassTemplate
    {
    }
}
