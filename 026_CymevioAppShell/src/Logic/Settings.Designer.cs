namespace Cymevio.App.Shell.Logic
{
    internal sealed class Settings
    {
        // For add SettingChangingEvent handler.
        private void SettingChangingEventHandler(object sender, System.Configuration.SettingChangingEventArgs e)
        {
        }
        // For add SettingsSaving event handler.
        private void SettingsSavingEventHandler(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }
    }
}
