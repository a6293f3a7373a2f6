/*
 * Splash window styled from an AppInfo. A colour string, if given, replaces AppColor, and that
 * colour is applied to the border, the right panel and the product name. The splash logo becomes
 * the grid background, or the background is white when there is no logo. SetInfo and SetLicInfo
 * update labels through the Dispatcher, so code on other threads can report progress. The
 * parameterless constructor instead makes the window's own properties its binding source.
 */
using Cymevio.App.Shell.ViewModels;
using Cymevio.Business.Logic;
using Cymevio.Common.Framework;
using Cymevio.Common.Utility;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace Cymevio.App.Shell.Dialogs
{
    /// <summary>
    /// Interaction logic for SplashScreenWpf.xaml
    /// </summary>
    public partial class SplashScreenWpf : Window
    {
        public string ProductName { get; set; } = "Demo";

        public string CompanyName { get; set; } = "Cymevio Software";

        public string LicenseInfo { get; set; } = "";

        public string Info { get; set; } = "";

        public SplashScreenWpf()
        {
            this.InitializeComponent();
            this.DataContext = this;
        }

        public SplashScreenWpf(AppInfo ai)
        {
            this.InitializeComponent();
            
            // A non-empty string overrides AppColor. ConvertFromString throws if it cannot parse
            // the string.
            if (ai.AppColorAsStr != string.Empty)
            {
                ai.AppColor = (Color)ColorConverter.ConvertFromString(ai.AppColorAsStr);
            }
           
            var brush = new SolidColorBrush(ai.AppColor);
            // Title texts are replaced only when ShowAppTitle is set; otherwise they are left as
            // they are.
            if (ai.ShowAppTitle)
            {
                this.tbCompanyName.Text = ai.CompanyName;
                this.tbProductName.Text = ai.AppTitle;
            }

            this.BorderBrush = brush;
            this.rightPanel.Background = brush;
            this.tbProductName.Foreground = brush;
          
            if (ai.SplashLogo != null)
            {
                ImageBrush imageBrush = new ImageBrush(ImageUtil.CreateImageSource(ai.SplashLogo));
                // Scales the logo to cover the whole grid and keeps its aspect ratio, cropping any
                // overflow.
                imageBrush.Stretch = Stretch.UniformToFill;
                MainGrid.Background = imageBrush;
            }
            else
            {
                MainGrid.Background = Brushes.White;
            }

            this.lbInfo.BringIntoView();
        }

        public void SetLicInfo(string info)
        {
            // Carriage returns become spaces, so "a\r\nb" is shown as "a \nb" and line breaks come
            // from \n alone.
            string str = info.Replace('\r', ' ');
            this.UpdateLabelContent(this.lbLicInfo, str);
        }

        public void SetCopyright(string info)
        {
        }

        public void SetInfo(string info) => this.UpdateLabelContent(this.lbInfo, info);

        //to make this thread safe
        public void UpdateLabelContent(Label label, string newContent)
        {
            // Invoke blocks the caller until the UI thread sets Content at Background priority.
            // Setting a Label's property directly from another thread would throw.
            Dispatcher.Invoke(new SplashScreenWpf.UpdateLabelDelegate(label.SetValue), DispatcherPriority.Background,
            new object[] { Label.ContentProperty, newContent });
        }

        /// <summary>
        /// Matches DependencyObject.SetValue(DependencyProperty, object), so label.SetValue can be
        /// wrapped for the Dispatcher call.
        /// </summary>
        private delegate void UpdateLabelDelegate(DependencyProperty dp, object value);
    }
}
