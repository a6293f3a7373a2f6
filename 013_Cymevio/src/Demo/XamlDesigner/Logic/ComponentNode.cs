/*
 * Plain data holders for a component tree: a ComponentNode carries an assembly, a path and a list
 * of ControlNode entries. Each ControlNode describes one control's type, component type, image and
 * names, and DemoProjectService has nothing beyond an empty constructor.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Cymevio.Analytics.Dashboard.Core.Data;

namespace Demo.XamlDesigner.Logic
{
	public class ComponentNode
	{
		public ComponentNode()
		{
			// Controls is created here and has a private setter, so callers add to this one list
			// rather than replacing it.
			Controls = new List<ControlNode>();
		}
		public Assembly Assembly {get;set;}
		public List<ControlNode> Controls {get; private set;}
		public string Path {get;set;}
		/// <summary>
		/// Name is a constant, so every ComponentNode shows the same label whatever its Path or
		/// Assembly.
		/// </summary>
		public string Name {
			get {
				return "Components";
			}
		}
	}
	public class ControlNode
	{
		public Type Type { get; set; }
		public ComponentType CompType { get; set; }
		public System.Windows.Media.ImageSource Image { get; set; }
		public string ImagePath { get; set; } = "pack://application:,,,/Cymevio.Dashboard.Main;component/Resources/Chart16.png";
		public string ModuleName { get; set; }
		public string Name { get; set; }

	}
	public class DemoProjectService
	{
		public DemoProjectService()
		{
		}
	}
}
