/*
 * A named list type for BaseWorkControlWin controls that adds no members of its own.
 */
using Cymevio.Common.Framework.Controls;
using System.Collections.Generic;

namespace Cymevio.Database.Main.Controls
{
    public class BaseControlCollection:List<BaseWorkControlWin>
    {

    }
}
