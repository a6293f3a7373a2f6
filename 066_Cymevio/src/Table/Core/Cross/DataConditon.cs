/*
 * Lists comparison operators for data conditions, numbered 0 to 6.
 */
namespace Cymevio.Table.Core.Cross
{
  public   enum DataConditon
    {
        Equal = 0,
        NotEqual = 1,
        Greater = 2,
        GreaterOrEqual = 3,
        Smaller = 4,
        SmallerOrEqual = 5,
        Beetwen = 6,
    };
}
