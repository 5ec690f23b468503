using SelsaRen.Activation;
using System.ServiceModel;

namespace SelsaRen.Engine.Communication
{
    /// <summary>
    /// Service contract of the engine
    /// </summary>
    [ServiceContractAttribute()]
    public interface IEngineServer
    {
        /// <summary>
        /// Method that will ping the engine to check if it's alive
        /// </summary>
        [OperationContractAttribute()]
        void Ping();

        /// <summary>
        /// Same OpenFile operation the proxy interface exposes with a bool result and a
        /// Task&lt;bool&gt; async form; keep the parameter order and types in step with that proxy.
        /// </summary>
        [OperationContractAttribute()]
        bool OpenFile(uint sqlProcessId, short dbId, short fileId, string fileName);

        /// <summary>
        /// Out parameters make this operation neither RPC nor document wrapped, so the proxy
        /// carries it through ReadFileRequest and ReadFileResponse message contracts.
        /// </summary>
        [OperationContractAttribute()]
        bool ReadFile(uint sqlProcessId, short dbId, short fileId, string fileName, ulong offset, uint length, out byte[] buffer, out uint readBytes);

        /// <summary>
        /// Takes the same identifiers as OpenFile and ReadFile.
        /// </summary>
        [OperationContractAttribute()]
        void CloseFile(uint sqlProcessId, short dbId, short fileId, string fileName);

        /// <summary>
        /// Method that will stop the engine process
        /// </summary>
        [OperationContractAttribute()]
        void ExitEngine();

        /// <summary>
        /// Method that will read product activation data
        /// </summary>
        [OperationContractAttribute()]
        byte[] ActivationRead(SelsaRenProducts productId, string instanceName);

        /// <summary>
        /// Method that will write product activation data
        /// </summary>
        [OperationContractAttribute()]
        bool ActivationWrite(SelsaRenProducts productId, string instanceName, string data);

        /// <summary>
        /// Method that will return engine server version
        /// </summary>
        [OperationContractAttribute()]
        string ServiceVersion();
    }
}
