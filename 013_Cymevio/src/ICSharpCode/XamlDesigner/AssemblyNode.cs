/*
 * Describes one loaded assembly for the toolbox, holding its file path and the control entries
 * found in it. Its display name is read from the assembly itself.
 */
using System.Collections.Generic;
using System.Reflection;

namespace ICSharpCode.XamlDesigner
{
    public class AssemblyNode
    {
        public AssemblyNode() 
        { 
            Controls = new List<Demo.XamlDesigner.Logic.ControlNode>();
        }

        public Assembly Assembly { get; set; }
        public List<Demo.XamlDesigner.Logic.ControlNode> Controls { get; private set; }
        public string Path { get; set; }
        /// <summary>
        /// Assembly must be set before reading this, since the name comes from the assembly's
        /// metadata.
        /// </summary>
        public string Name { get { return Assembly.GetName().Name; } }
    }
}
