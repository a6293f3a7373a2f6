/*
 * Aggregate operations are numbered from 1, so the zero default names none of them.
 */
namespace Cymevio.Database.Data.Query{
    public enum Aggregate
    {
        Count = 1,
        Sum = 2,
        First = 3,
        Last = 4,
        Average = 5,
        Max = 6,
        Min = 7,
        Exists = 8,
        None = 9,
        CountDistinct = 10,
    }
}
