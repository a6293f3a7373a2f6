/*
 * Declares an internal JavaEditor class inside a nested Java namespace; the class has no members
 * and adds no behaviour.
 */
namespace Cymevio.Scripting.Engine.Editor
{
    using Cymevio.Framework;
    using Cymevio.Common.Framework.Services;
    using Cymevio.Common.Framework;
    using Cymevio.Database.Provider;
    using Cymevio.Scripting.Framework;
    using System.Windows.Controls;
    using Cymevio.Framework.Services;

    namespace Java
    {
        class JavaEditor
        {
        }
    }
}
