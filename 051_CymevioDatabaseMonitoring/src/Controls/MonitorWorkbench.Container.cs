namespace Cymevio.Database.Monitoring.Controls
{
    public partial class MonitorWorkbench
    {
        /// <summary>
        /// The container control that made this workbench for one of its monitor groups.
        /// </summary>
        public MonitorContainerControl MonitorContainer { get; set; }
    }
}
