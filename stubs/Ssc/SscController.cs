// Stand-in for the server-side components library (SelsaRen.Ssc.Communication.SscController): fetches the
// agent's log files from a server. It reads them through the engine agent's file service (OpenFile/ReadFile/CloseFile).
using System;
using System.Collections.Generic;
using System.IO;
using SelsaRen.Engine.Communication;

namespace SelsaRen.Ssc.Communication
{
    public class SscController
    {
        private const uint BLOCK_SIZE = 64 * 1024;
        private readonly string m_machineAddress;

        public SscController(string machineAddress)
        {
            m_machineAddress = machineAddress;
        }

        /// <summary>Each (file name, folder) pair that the agent can open is returned with its bytes; the others are left out.</summary>
        public List<LogFileData> CollectLogFiles(List<Tuple<string, string>> files)
        {
            var controller = new EngineController(m_machineAddress);
            var result = new List<LogFileData>();
            foreach (var file in files)
            {
                var path = Path.Combine(file.Item2, file.Item1);
                if (!controller.OpenFile(0, 0, 0, path))
                    continue;
                using (var data = new MemoryStream())
                {
                    byte[] buffer;
                    uint readBytes;
                    while (controller.ReadFile(0, 0, 0, path, (ulong)data.Length, BLOCK_SIZE, out buffer, out readBytes) && readBytes > 0)
                        data.Write(buffer, 0, (int)readBytes);
                    result.Add(new LogFileData { Filename = path, Data = data.ToArray() });
                }
            }
            return result;
        }
    }
}
