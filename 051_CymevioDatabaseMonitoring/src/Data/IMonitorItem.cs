/*
 * Declares the start, stop, timer and work calls of a monitor item.
 */
namespace Cymevio.Database.Monitoring.Data
{
    public interface IMonitorItem
    {
        void StartDateTimer();
        void StopDateTimer();
        void Start();
        void Stop();
        void DoWork();
    }
}
