using System;

namespace Cymevio.Database.Data.Mapping
{
    /// <summary>
    /// A marker with no data; only its presence on a member counts.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class JoinAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the JoinAttribute class.
        /// </summary>
        public JoinAttribute ()
            : base ()
        { }
    }
}
