/*
 * Shows a trial notice window with a message and a red days-left progress bar. It also offers
 * buttons to buy, to request a trial key, to activate, or to close. The constructor stores the
 * application service that the buy, trial key and activate buttons call. SetInfo should run before
 * the trial key button is used, because the product and license extension it stores are passed on
 * to TrialKeyWpf.
 */
using System;
using System.Windows;
using Cymevio.Business.Logic;

namespace Cymevio.Common.Controls
{
    /// <summary>
    /// Interaction logic for TrialInfoWpf.xaml
    /// </summary>
    public partial class TrialInfoWpf : Window
    {
        private string AppId = string.Empty;
        public TrialInfoWpf(AppInfo appinfo, Common.Framework.Services.IApplicationService iapp, bool showGetDemoLicButton)
        {
            InitializeComponent();

            this.Title = "Freemium";
            this.iapp = iapp;
            AppId = appinfo.AppId;
        }

        Common.Framework.Services.IApplicationService iapp = null;
        public void SetInfo(System.Drawing.Image logo, string product, string licExt, string msg, int daysLeft)
        {
            // Appends rather than replaces, so calling this more than once adds to the existing
            // text.
            lbMsg.AppendText(msg);

            progressBar.Foreground = System.Windows.Media.Brushes.Red;
            // The bar takes the raw day count, for example 10 days left sets the value to 10.
            progressBar.Value = daysLeft;

            this.product = product;
            this.licExt = licExt;
        }

        string product = string.Empty;
        string licExt = string.Empty;

        private void linkLabel2_LinkClicked(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("https://software-vendor.example");
            }
            catch (Exception) { }
        }

        private void btnBuyNow_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The product name is escaped for the query string; a null name becomes an empty
                // value.
                System.Diagnostics.Process.Start("http://software-vendor.example/Purchase?product=" + Uri.EscapeDataString(iapp.ProductName ?? string.Empty));
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
            }
        }

        private void btnTrialKey_Click(object sender, RoutedEventArgs e)
        {
            Window dlg = new TrialKeyWpf(iapp, this.product, this.licExt);
            // Owning the dialog keeps it above this window while it is shown modally.
            dlg.Owner = this;
            dlg.ShowDialog();
        }

        private void btnActivate_Click(object sender, RoutedEventArgs e)
        {
            iapp.ActivateSoftware();
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void btnUseFree_Click(object sender, RoutedEventArgs e)
        {
            // Continuing for free only closes the window, just as Close does.
            this.Close();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }
    }
}
