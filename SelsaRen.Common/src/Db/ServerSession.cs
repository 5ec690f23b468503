namespace SelsaRen.Common.Db
{
    /// <summary>The last session used on one server, as remembered in the options.</summary>
    public class ServerSession
    {
        public ServerSession(string serverName, CurrentSession currentSession)
        {
            ServerName = serverName;
            CurrentSession = currentSession;
        }

        public string ServerName { get; }

        public CurrentSession CurrentSession { get; }
    }
}
