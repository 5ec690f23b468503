using System;

namespace SelsaRen.Log.Gui.Classes
{
    /// <summary>
    /// This holds the target machine and credentials used to build remote run command lines.
    /// </summary>
    public class ExecData
    {
        public ExecData(string username, string password, string remoteMachine)
        {
            Username = username;
            Password = password;
            RemoteMachine = remoteMachine;
        }

        /// <summary>
        /// Domain of remote user
        /// </summary>
        public string Domain
        {
            get
            {
                if (Username.IndexOf('\\') < 0)
                {
                    return string.Empty;
                }

                return Username.Substring(0, Username.IndexOf('\\'));
            }
        }

        /// <summary>
        /// Password of remote user
        /// </summary>
        public string Password
        {
            get;
            set;
        }

        /// <summary>
        /// Remote Machine netbios name
        /// </summary>
        public string RemoteMachine
        {
            get;
            set;
        }

        /// <summary>
        /// Remote user name
        /// </summary>
        public string Username
        {
            get;
            set;
        }

        /// <summary>
        /// Remote User name without domain
        /// </summary>
        public string UsernameWithoutDomain
        {
            get
            {
                if (Username.IndexOf('\\') < 0)
                {
                    return Username;
                }

                // This is everything after the first backslash, so "A\B\C" gives "B\C".
                return Username.Substring(Username.IndexOf('\\') + 1);
            }
        }

        /// <summary>
        /// Compiles arguments for target SSC
        /// </summary>
        /// <param name="installerFilePath">Installer file path</param>
        /// <param name="arguments">Command line arguments</param>
        /// <returns>String containing compiled arguments</returns>
        public string GetCompiledArguments(string installerFilePath, string arguments)
        {
            string authentication = "";

            // The -u and -p switches are written only when Username has non-whitespace text. Both
            // values are quoted.
            if (!string.IsNullOrWhiteSpace(Username))
            {
                authentication = String.Format(" -u {0} -p {1}", QuoteArgument(Username), QuoteArgument(Password));
            }

            // For example, machine SRV1 with no user, installer C:\x\setup.exe and arguments /q
            // gives: \\SRV1 -to 30 -i -h -c -f -csrc "C:\x\setup.exe" "setup.exe" /q. The
            // arguments are appended without quoting.
            return String.Format("\\\\{0}{1} -to 30 -i -h -c -f -csrc \"{2}\" \"{3}\" {4}",
                RemoteMachine, authentication,
                installerFilePath, System.IO.Path.GetFileName(installerFilePath), arguments);
        }

        /// <summary>
        /// Compiles arguments for target SSC
        /// </summary>
        /// <returns>String containing compiled arguments</returns>
        public string GetCompiledArgumentsCredentialTest()
        {
            string authentication = "";

            if (!string.IsNullOrWhiteSpace(Username))
            {
                authentication = String.Format(" -u {0} -p {1}", QuoteArgument(Username), QuoteArgument(Password));
            }

            // This runs ipconfig remotely only to test whether the credentials are accepted.
            return String.Format("\\\\{0}{1} ipconfig",
                RemoteMachine, authentication);
        }

        /// <summary>
        /// Wraps a value in quotes so it is passed as a single command line argument
        /// </summary>
        /// <param name="value">Argument value</param>
        /// <returns>Quoted argument</returns>
        private static string QuoteArgument(string value)
        {
            // Null becomes "" and embedded quotes become \", so a"b gives "a\"b".
            return "\"" + (value ?? string.Empty).Replace("\"", "\\\"") + "\"";
        }
    }
}
