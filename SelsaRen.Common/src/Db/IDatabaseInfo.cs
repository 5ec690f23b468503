namespace SelsaRen.Common.Db
{
    /// <summary>How to reach one database on one server, and how to log in.</summary>
    public interface IDatabaseInfo
    {
        string ServerName { get; }
        string DatabaseName { get; }
        bool TrustedConnection { get; }
        string Login { get; }
        string Password { get; }

        /// <summary>Whether the password is kept, encrypted, when the settings are saved.</summary>
        bool StoreEncryptedPassword { get; }

        /// <summary>Connection timeout, in seconds.</summary>
        uint Timeout { get; }

        /// <summary>Command timeout, in seconds.</summary>
        int ExecutionTimeout { get; }

        string ConnectionString { get; }
    }
}
