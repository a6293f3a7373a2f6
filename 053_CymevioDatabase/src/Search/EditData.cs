/*
 * Holds the old and new values of one edit. The generated search code reads entries from repList
 * and casts both values to string.
 */
using System;

namespace Cymevio.Database.Search
{
    public class EditData
    {
        public object OldValue;
        public object NewValue;
        public StringComparison ComparisonType = StringComparison.OrdinalIgnoreCase;
    }
}
