/*
 * Holds one session's connection settings, turns them into a SqlClient connection string, and
 * converts them to and from a single Database XML element. The parameterless constructor sets the
 * defaults, and the other two constructors start from those defaults before overwriting them,
 * either from an IDatabaseInfo through Clone or from five explicit values. The AsXml getter and
 * setter form a round trip in which the password passes through Crypto only while
 * StoreEncryptedPassword is true.
 */
using System;
using System.Data.SqlClient;
using System.Globalization;
using System.Xml;
using System.Xml.Serialization;
using SelsaRen.Common.Misc;

namespace SelsaRen.Common.Db
{
    /// <summary>The connection settings of a session; saved with the options and projects.</summary>
    [Serializable]
    public class CurrentSession : IDatabaseInfo
    {
        private const string XML_ELEMENT = "Database";

        public CurrentSession()
        {
            ServerName = string.Empty;
            DatabaseName = string.Empty;
            // New sessions use integrated security, so ConnectionString leaves out Login and
            // Password until this is turned off.
            TrustedConnection = true;
            Login = string.Empty;
            Password = string.Empty;
            // The connection timeout defaults to 15 seconds.
            Timeout = 15;
            ExecutionTimeout = 0;
        }

        public CurrentSession(IDatabaseInfo info)
            : this()
        {
            // Clone also copies StoreEncryptedPassword and both timeouts, replacing the defaults
            // set by this().
            Clone(info);
        }

        public CurrentSession(string serverName, string databaseName, bool trustedConnection, string login, string password)
            : this()
        {
            // StoreEncryptedPassword stays false here, and the timeouts keep their defaults of 15
            // and 0.
            ServerName = serverName;
            DatabaseName = databaseName;
            TrustedConnection = trustedConnection;
            Login = login;
            Password = password;
        }

        public string ServerName { get; set; }
        public string DatabaseName { get; set; }
        public bool TrustedConnection { get; set; }
        public string Login { get; set; }
        public string Password { get; set; }
        public bool StoreEncryptedPassword { get; set; }
        public uint Timeout { get; set; }
        public int ExecutionTimeout { get; set; }

        [XmlIgnore]
        public string ConnectionString
        {
            get
            {
                // Null settings become empty strings before they reach the builder.
                // ExecutionTimeout is not part of the string.
                var builder = new SqlConnectionStringBuilder
                {
                    DataSource = ServerName ?? string.Empty,
                    InitialCatalog = DatabaseName ?? string.Empty,
                    IntegratedSecurity = TrustedConnection,
                    ConnectTimeout = (int)Timeout
                };
                // Credentials are written only for a SQL login. With integrated security they are
                // left out even when set.
                if (!TrustedConnection)
                {
                    builder.UserID = Login ?? string.Empty;
                    builder.Password = Password ?? string.Empty;
                }
                return builder.ConnectionString;
            }
        }

        /// <summary>
        /// The settings as one <c>Database</c> element; the password is written, encrypted, only
        /// when it is to be stored.
        /// </summary>
        [XmlIgnore]
        public string AsXml
        {
            get
            {
                var document = new XmlDocument();
                XmlElement element = document.CreateElement(XML_ELEMENT);
                element.SetAttribute("Server", ServerName);
                element.SetAttribute("Name", DatabaseName);
                // The invariant culture writes "True"/"False" and plain digits, so the setter can
                // parse them back under any locale.
                element.SetAttribute("TrustedConnection", TrustedConnection.ToString(CultureInfo.InvariantCulture));
                element.SetAttribute("Login", Login);
                element.SetAttribute("StoreEncryptedPassword", StoreEncryptedPassword.ToString(CultureInfo.InvariantCulture));
                // With no stored password, the Password attribute is omitted and the setter
                // restores an empty password.
                if (StoreEncryptedPassword)
                    element.SetAttribute("Password", Crypto.Encrypt(Password));
                element.SetAttribute("Timeout", Timeout.ToString(CultureInfo.InvariantCulture));
                element.SetAttribute("ExecutionTimeout", ExecutionTimeout.ToString(CultureInfo.InvariantCulture));
                return element.OuterXml;
            }
            set
            {
                var document = new XmlDocument();
                document.LoadXml(value);
                XmlElement element = document.DocumentElement;
                ServerName = element.GetAttribute("Server");
                DatabaseName = element.GetAttribute("Name");
                // GetAttribute returns an empty string for a missing attribute. A missing
                // TrustedConnection, StoreEncryptedPassword, Timeout or ExecutionTimeout therefore
                // fails to parse and throws, while a missing Server, Name or Login simply becomes
                // empty.
                TrustedConnection = bool.Parse(element.GetAttribute("TrustedConnection"));
                Login = element.GetAttribute("Login");
                StoreEncryptedPassword = bool.Parse(element.GetAttribute("StoreEncryptedPassword"));
                // For example, with StoreEncryptedPassword "False" any Password attribute is
                // ignored and the password is reset to empty.
                Password = StoreEncryptedPassword ? Crypto.Decrypt(element.GetAttribute("Password")) : string.Empty;
                Timeout = uint.Parse(element.GetAttribute("Timeout"), CultureInfo.InvariantCulture);
                ExecutionTimeout = int.Parse(element.GetAttribute("ExecutionTimeout"), CultureInfo.InvariantCulture);
            }
        }

        /// <summary>Copies every setting of <paramref name="info"/> into this session.</summary>
        public void Clone(IDatabaseInfo info)
        {
            // Password is copied whether or not StoreEncryptedPassword is set, so the clone can
            // still connect.
            ServerName = info.ServerName;
            DatabaseName = info.DatabaseName;
            TrustedConnection = info.TrustedConnection;
            Login = info.Login;
            Password = info.Password;
            StoreEncryptedPassword = info.StoreEncryptedPassword;
            Timeout = info.Timeout;
            ExecutionTimeout = info.ExecutionTimeout;
        }
    }
}
