/*
 * Enumerates connection states: none, unable to connect, connecting and connected.
 */
namespace SelsaRen.Log.Classes
{
    public enum ConnectionStatus
    {
        None,
        UnableToConnect,
        Connecting,
        Connected
    }
}
