// Stand-in for the server-side components library (SelsaRen.Ssc.Communication.LogFileData): one log file fetched from a server.
namespace SelsaRen.Ssc.Communication
{
    public class LogFileData
    {
        public string Filename { get; set; }
        public byte[] Data { get; set; }
    }
}
