/*
 * Serializable base type from which the search and edit condition classes derive.
 */
using System;

namespace Cymevio.Database.Search
{
    [Serializable]
    public class BaseSearchCondition
    {
    }
}
