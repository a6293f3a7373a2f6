/*
 * Publishes export progress: FireExport raises OnExport with a step number and a message, and does
 * nothing when no handler is subscribed.
 */
namespace Cymevio.Database.Logic
{
    public class BaseManager
    {
        public delegate void ExportEventHandler(object sender, int step, string msg);
        public event ExportEventHandler OnExport;

        public void FireExport(int step, string msg)
        {
            if (OnExport != null)
            {
                OnExport(this, step, msg);
            }
        }
    }
}
