namespace Cymevio.App.Shell.ViewModels
{
    /// <summary>
    /// The texts the splash screen shows: company, product, progress and licence information.
    /// </summary>
    public class SplashScreenViewModel
    {
        public string CompanyName { get; set; } = string.Empty;

        public string ProductName { get; set; } = string.Empty;

        public string Info { get; set; } = string.Empty;

        public string LicenseInfo { get; set; } = string.Empty;
    }
}
