namespace Cymevio.Common.Collection
{
    /// <summary>
    /// The list with added/removed notification of the data classes (Cymevio.Database.Main.Data.BaseCollection),
    /// under the name the shared callers use.
    /// </summary>
    public class BaseCollection<T> : Cymevio.Database.Main.Data.BaseCollection<T>
    {
        protected System.Collections.Generic.List<T> innerList => this;
    }
}
