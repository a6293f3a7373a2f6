/*
 * Declares how connections are added from a parent control or a connection string, then edited,
 * connected, disconnected and removed, with ActiveConnection as the settable current connection.
 */
using Cymevio.Database.Provider;
using System.Windows.Forms;

namespace Cymevio.Common.Framework
{
    public interface IConnectionService
    {
        void SaveProject();

        void RemoveConnection(ConnectionData cd);

        void AddConnection();

        void AddConnection(Control parent);

        void AddConnection(string connstr);

        void EditConnection(Control parent, ConnectionData cd);

        bool Connect(ConnectionData cd);

        bool Connect();

        ConnectionData ActiveConnection { get; set; }

        bool Disconnect(ConnectionData cd);
    }
}
