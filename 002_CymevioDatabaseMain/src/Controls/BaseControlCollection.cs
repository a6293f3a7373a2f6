/*
 * A named list type for BaseWorkControl items, adding nothing to List.
 */
namespace Cymevio.Database.Main.Controls
{
    using System.Collections.Generic;
    using global::Cymevio.Common.Framework.Controls;

    public class BaseControlCollection : List<BaseWorkControl>
    {
    }
}
