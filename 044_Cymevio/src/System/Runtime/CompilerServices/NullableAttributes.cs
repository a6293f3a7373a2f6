#pragma warning disable RCS1102
#pragma warning disable MA0048 // File name must match type name

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.GenericParameter, AllowMultiple = false, Inherited = false)]
    internal sealed partial class NullableAttribute : Attribute
    {
        /// <summary>
        /// Holds one flag per type component in order; the single-byte constructor applies one flag
        /// to the whole type.
        /// </summary>
        public readonly byte[] NullableFlags;

        public NullableAttribute(byte c)
        {
            this.NullableFlags = new byte[1] { c };
        }

        public NullableAttribute(byte[] c)
        {
            this.NullableFlags = c;
        }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Interface | AttributeTargets.Delegate, AllowMultiple = false, Inherited = false)]
    internal sealed partial class NullableContextAttribute : Attribute
    {
        /// <summary>
        /// Default nullability for members in this scope without their own NullableAttribute: 0
        /// oblivious, 1 not null, 2 nullable.
        /// </summary>
        public readonly byte Flag;

        public NullableContextAttribute(byte c)
        {
            this.Flag = c;
        }
    }
}
