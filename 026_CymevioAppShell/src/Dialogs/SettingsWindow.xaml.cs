/*
 * Settings dialog that gets its application info, settings and services through Init and binds its
 * XAML to itself. Loading the window runs an empty Load step, and the button just closes the
 * window.
 */
using System.ComponentModel;
using Cymevio.App.Shell.Logic;
using Cymevio.Business.Logic;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Provider;
using Cymevio.Framework.Services;

namespace Cymevio.App.Shell.Dialogs
{
    /// <summary>
    /// Interaction logic for SettingsWindow.xaml
    /// </summary>
    public partial class SettingsWindow
    {
        #region .  Declarations  .

        private IMessageService messageService;
        private IMainService mainService;
        private ConnectionData cd;
        private IFrameworkServiceProvider ifsp;
        private AppSettings appSettings;
        private AppInfo appInfo;
        private bool initShield = false;
        #endregion

        #region .  Constructors  .


        public SettingsWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Raises PropertyChanged for the named property; if no handler is attached, nothing is
        /// raised.
        /// </summary>
        private void OnPropertyChangedEvent(string propName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }


        #endregion

        public event PropertyChangedEventHandler PropertyChanged;



        /// <summary>
        /// Sets the window as its own DataContext, so XAML bindings resolve against the fields
        /// stored here. The message service is taken from ifsp rather than passed in.
        /// </summary>
        public void Init(AppInfo appInfo, AppSettings appSettings, IMainService mainService, IFrameworkServiceProvider ifsp)
        {
            this.appInfo = appInfo;
            this.appSettings = appSettings;
            this.mainService = mainService;
            messageService = ifsp.GetService<IMessageService>();
            this.ifsp = ifsp;
            DataContext = this;
        }

        private void Load()
        {
        }

        private void Button_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Closes the dialog; this handler saves nothing.
            Close();
        }

        /// <summary>
        /// Runs the currently empty Load step when the window has loaded.
        /// </summary>
        private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            Load();
        }
    }
}
