/*
 * Groups column data types into broad kinds; StringType is 0, so an unset value means string.
 */
namespace Cymevio.Database.Provider
{
    public enum TypeGroup
    : int
    {
        /// <summary>
        /// http://msdn.microsoft.com/library/system.data.oledb.aspx
        /// </summary>
        StringType = 0,
        NumericType,
        DateTimeType,
        BooleanType,
        ByteArray,
        None,
        TimeSpanType
    }
}
