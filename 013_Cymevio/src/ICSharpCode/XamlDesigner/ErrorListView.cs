/*
 * A ListBox of XAML errors: double-clicking an item passes its XamlError to the shell, which jumps
 * to where the error is.
 */
using System.Windows.Controls;
using System.Windows.Input;
using ICSharpCode.WpfDesign.Designer.Services;
using ICSharpCode.XamlDesigner;

namespace ICSharpCode.XamlDesigner
{
    public partial class ErrorListView : ListBox
    {
		public ErrorListView()
        {
            InitializeComponent();
        }

        protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
        {
			// A double-click on anything whose data context is not a XamlError is ignored.
			var error = e.GetDataContext() as XamlError;
			if (error != null)
				Shell.Instance.JumpToError(error);
		}
    }
}
