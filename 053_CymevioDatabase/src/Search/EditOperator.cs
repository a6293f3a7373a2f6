/*
 * Edit actions numbered from 2000: Replace is 2000, ExactWordMatchAndReplaceIgnoreCase is 2009,
 * and None is fixed at 10000.
 */
using System;

namespace Cymevio.Database.Search
{
    [Serializable]
    public enum EditOperator
    {
        Replace = 2000,
        ReplaceIgnoreCase,
        Remove,
        InsertAfter,
        InsertBefore,
        Trim,
        TrimStart,
        TrimEnd,
        ExactWordMatchAndReplace,
        ExactWordMatchAndReplaceIgnoreCase,
        None = 10000
    }
}
