/*
 * An empty internal class with no members or behaviour.
 */
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Cymevio.Database.Provider;

namespace Cymevio.Scripting.Engine.Editor
{
	internal class JavaScript
	{
		
	}
}
