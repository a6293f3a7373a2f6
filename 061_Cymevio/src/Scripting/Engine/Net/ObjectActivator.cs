/*
 * Declares an empty internal class with no fields or methods.
 */
using System.Reflection.Emit;
using System.Runtime.CompilerServices;

namespace Cymevio.Scripting.Engine.Net
{
    internal class ObjectActivator
    {
    }
}
