// Stand-in for ICSharpCode.WpfDesign.Designer (WPF; compile only): the XamlError entries of 013's error list.
namespace ICSharpCode.WpfDesign.Designer.Services
{
    public class XamlError
    {
    }
}
