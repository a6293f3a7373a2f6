// Stand-in for the old synchronous Apache Thrift C# runtime: a TCP socket transport and the binary protocol holder 052 ObjectDataClient builds.
using System;
using System.Net.Sockets;

namespace Thrift
{
    public class TException : Exception
    {
        public TException(string message, Exception inner = null) : base(message, inner)
        {
        }
    }
}

namespace Thrift.Transport
{
    public abstract class TTransport
    {
        public abstract bool IsOpen { get; }
        public abstract void Open();
        public abstract void Close();
    }

    public class TSocket : TTransport
    {
        readonly string host;
        readonly int port;
        TcpClient client;

        public TSocket(string host, int port)
        {
            this.host = host;
            this.port = port;
        }

        public override bool IsOpen => client != null && client.Connected;

        public override void Open()
        {
            client = new TcpClient();
            try
            {
                client.Connect(host, port);
            }
            catch (SocketException ex)
            {
                client = null;
                throw new Thrift.TException($"Could not connect to {host}:{port}: {ex.Message}", ex);
            }
        }

        public override void Close()
        {
            client?.Close();
            client = null;
        }
    }
}

namespace Thrift.Protocol
{
    /// <summary>
    /// Unlike Thrift's TBinaryProtocol, which reads and writes messages over its transport, this
    /// stub only keeps the transport and encodes nothing.
    /// </summary>
    public class TBinaryProtocol
    {
        public TBinaryProtocol(Thrift.Transport.TTransport transport)
        {
            Transport = transport;
        }

        public Thrift.Transport.TTransport Transport { get; }
    }
}
