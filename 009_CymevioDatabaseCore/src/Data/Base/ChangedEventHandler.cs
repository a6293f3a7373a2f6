/*
 * Declares a generic event delegate whose arguments are ItemAddedEventArgs of T.
 */
namespace Cymevio.Database.Core.Data.Base
{
    public delegate void ChangedEventHandler<T>(object sender, ItemAddedEventArgs<T> e);
}
