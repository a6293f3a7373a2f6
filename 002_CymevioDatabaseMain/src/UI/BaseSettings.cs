using System.Windows.Forms;

namespace Cymevio.Database.Main.UI
{
    public class BaseSettings : UserControl
    {
    }
}
