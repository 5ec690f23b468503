// Stand-in for the server-side components installer (SelsaRen.Ssc.Installer.RemoteAgent): the agent's
// configuration and the files that make it up.
using System.Collections.Generic;
using SelsaRen.Ssc.Communication;

namespace SelsaRen.Ssc.Installer
{
    public class RemoteAgent
    {
        public RemoteAgent(ApplicationConfiguration configuration, List<RemoteFile> files)
        {
            Configuration = configuration;
            Files = files;
        }

        public ApplicationConfiguration Configuration { get; }
        public List<RemoteFile> Files { get; }
    }
}
