// Stand-in for the server-side components installer (SelsaRen.Ssc.Installer.RemoteFile): one file of the agent
// that is copied to a server, and run there when it has parameters.
namespace SelsaRen.Ssc.Installer
{
    public class RemoteFile
    {
        public RemoteFile(string fileName)
        {
            FileName = fileName;
        }

        public string FileName { get; }
        public string Parameters { get; set; }
        public bool IgnoreExecutionErrors { get; set; }
    }
}
