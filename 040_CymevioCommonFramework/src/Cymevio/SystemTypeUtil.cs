/*
 * Holds cached Type objects for the CLR types that column types are compared with, and tests
 * whether a type is numeric. The two property groups overlap: the lower-case and upper-case
 * members give the same Type for string, bool, int, long, float, double, decimal, DateTime,
 * TimeSpan, Guid and byte[]. A comparison therefore gives the same answer whichever name a caller
 * uses. IsNumericType works from the type code alone and uses none of the properties.
 */
using System;

namespace Cymevio
{
    /// <summary>
    /// The CLR types the data editors, the search and the providers compare column types with.
    /// </summary>
    public static class SystemTypeUtil
    {
        /// <summary>
        /// Several names here give one type: shortType and int16Type are both typeof(short),
        /// intType and int32Type typeof(int), longType and int64Type typeof(long). Since typeof
        /// yields one Type object per type, a reference comparison against either name matches.
        /// </summary>
        public static Type stringType { get; } = typeof(string);
        public static Type boolType { get; } = typeof(bool);
        public static Type shortType { get; } = typeof(short);
        public static Type intType { get; } = typeof(int);
        public static Type longType { get; } = typeof(long);
        public static Type int16Type { get; } = typeof(short);
        public static Type int32Type { get; } = typeof(int);
        public static Type int64Type { get; } = typeof(long);
        public static Type uInt16Type { get; } = typeof(ushort);
        public static Type uInt32Type { get; } = typeof(uint);
        public static Type uInt64Type { get; } = typeof(ulong);
        public static Type floatType { get; } = typeof(float);
        public static Type doubleType { get; } = typeof(double);
        public static Type decimalType { get; } = typeof(decimal);
        public static Type dateTime { get; } = typeof(DateTime);
        public static Type timeSpan { get; } = typeof(TimeSpan);
        public static Type guidType { get; } = typeof(Guid);
        public static Type byteArray { get; } = typeof(byte[]);

        public static Type StringType { get; } = typeof(string);
        public static Type BoolType { get; } = typeof(bool);
        public static Type ByteType { get; } = typeof(byte);
        public static Type IntType { get; } = typeof(int);
        public static Type LongType { get; } = typeof(long);
        /// <summary>
        /// SingleType and FloatType both give typeof(float), as float is the C# alias of
        /// System.Single.
        /// </summary>
        public static Type SingleType { get; } = typeof(float);
        public static Type FloatType { get; } = typeof(float);
        public static Type DoubleType { get; } = typeof(double);
        public static Type DecimalType { get; } = typeof(decimal);
        public static Type DateTimeType { get; } = typeof(DateTime);
        public static Type DateTimeOffsetType { get; } = typeof(DateTimeOffset);
        public static Type TimeSpanType { get; } = typeof(TimeSpan);
        public static Type GuidType { get; } = typeof(Guid);
        public static Type ByteArrayType { get; } = typeof(byte[]);

        public static bool IsNumericType(Type fieldType)
        {
            // Type.GetTypeCode gives TypeCode.Empty for null and TypeCode.Object for types such as
            // Guid, byte[] or int?, so these reach default and return false, as do bool, char and
            // DateTime. An enum gets the code of its underlying type, so an int-based enum counts
            // as numeric.
            switch (Type.GetTypeCode(fieldType))
            {
                case TypeCode.Byte:
                case TypeCode.SByte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    return true;
                default:
                    return false;
            }
        }
    }
}
