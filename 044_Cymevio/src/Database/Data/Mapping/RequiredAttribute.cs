/*
 * Marker attribute with no data; no AttributeUsage limits its targets.
 */
using System;

namespace Cymevio.Database.Data.Mapping
{
    public class RequiredAttribute :Attribute
    {
        public RequiredAttribute()
        {
        }
    }
}
