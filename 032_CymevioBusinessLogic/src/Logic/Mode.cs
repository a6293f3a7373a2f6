/*
 * Three states: creating a new item, editing an existing one, or neither.
 */
namespace Cymevio.Business.Logic.Logic
{
    public enum Mode
    {
        New,
        Edit,
        None
    }
}
