/*
 * Grid line choices, explicitly numbered 0 (None) to 3 (Both).
 */
namespace Cymevio.Table.Core
{
    public  enum GridLines { None =0,  Horizontal = 1,  Vertical = 2,  Both = 3 };
}
