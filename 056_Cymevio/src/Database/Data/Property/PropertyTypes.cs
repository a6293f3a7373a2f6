/*
 * Enumeration of property groups whose single member is General.
 */
using System.Windows.Forms;


namespace Cymevio.Database.Data.Property
{
    public enum PropertyTypes
    {
        General,
    }
}
