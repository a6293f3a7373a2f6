/*
 * Declares an empty Core extension that its attribute ties to the DateTime type.
 */
using System;

namespace Cymevio.Scripting.Extensions
{
    [ExtensionInfo("Core", "See https://msdn.microsoft.com/en-us/library/system.math(v=vs.110).aspx")]
    [BaseExtensionAttribute(typeof(DateTime))]
    public class DateTimeExtension: BaseExtension

    {
    }
}
