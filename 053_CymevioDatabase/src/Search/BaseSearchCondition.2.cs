/*
 * Empty serializable base for search conditions; XmlInclude lets XmlSerializer write and read
 * SearchCondition instances held through this base type.
 */
#region

using System;
using System.Xml.Serialization;
using Cymevio.Common.SystemX;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;

#endregion

namespace Cymevio.Database.Search
{
    [Serializable]
    [XmlInclude(typeof(SearchCondition))]
    public class BaseSearchCondition : object {
    }
}
