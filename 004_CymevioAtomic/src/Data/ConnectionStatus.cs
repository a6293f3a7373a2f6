/*
 * Lists the states a node connection can be in, from connection commands to the states set during
 * work.
 */
namespace Cymevio.Atomic.Data
{
    public enum ConnectionStatus
    {
        //commands
        Connect,
       Connected,
        Lost,
       Disconnect,
       Disconnected,
       Deactivete,
       Deactiveted,
        
        //connected states
        Ready,
        Working,
        Finished,
      
        /// <summary>
        /// The client sets this when connecting, releasing or querying status fails.
        /// </summary>
        Error
    }
}
