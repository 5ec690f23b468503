// Stand-in for the server-side components library (SelsaRen.Ssc.Communication.ApplicationConfiguration):
// what is installed on a server and where.
using System;
using System.IO;
using SelsaRen.Ssc.Common;

namespace SelsaRen.Ssc.Communication
{
    public class ApplicationConfiguration
    {
        public ApplicationConfiguration(ProductCode productCode, string serviceFolder, string executable,
            string serviceName, string displayName, string userName, string password, bool startService)
        {
            ProductCode = productCode;
            // A bare folder name is taken below Program Files, where the agent is installed.
            ServiceFolder = Path.IsPathRooted(serviceFolder) ? serviceFolder
                : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), serviceFolder);
            Executable = executable;
            ServiceName = serviceName;
            DisplayName = displayName;
            UserName = userName;
            Password = password;
            StartService = startService;
        }

        public ProductCode ProductCode { get; }
        public string ServiceFolder { get; }
        public string Executable { get; }
        public string ServiceName { get; }
        public string DisplayName { get; }
        public string UserName { get; }
        public string Password { get; }
        public bool StartService { get; }
    }
}
