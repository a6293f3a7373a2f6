namespace Cymevio.Business.Table.CrossTable
{
    public class ModuleHelper
    {
        /// <summary>
        /// The cross table module's name, carried by its commands so they group under it.
        /// </summary>
        public const string ModuleName = "OLAP";
    }
}
