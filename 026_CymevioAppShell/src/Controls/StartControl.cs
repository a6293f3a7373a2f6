/*
 * Lists project items and, on a double click, hands the selected item to the main service to run.
 * The main service is passed into the constructor and stored before any double click can use it.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Navigation;
using Cymevio.Base.Controls.Wpf;
using Cymevio.Business.Data.Base;

namespace Cymevio.App.Shell.Controls
{
  public partial class StartControl : BaseWorkControlWpf
  {
    public StartControl(Framework.Services.IMainService mainService)
    {
      this.InitializeComponent();
      this.mainService = mainService;
    }


    private void lvItems_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
      if (this.lvItems.SelectedItem == null)
        return;
      var pi = this.lvItems.SelectedItem as ProjectItem;
      mainService.ExecuteItem(pi, null);
    }


    private void openProject_RequestNavigate(object sender, RequestNavigateEventArgs e)
    {
    
    }
  }
}
