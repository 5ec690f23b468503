using SelsaRen.Activation;
using System.CodeDom.Compiler;
using System.ServiceModel;
using System.Threading.Tasks;

namespace SelsaRen.Engine.Communication.EngineServerService
{
    /// <summary>
    /// Interface that proxies the calls to the engine  
    /// </summary>
    [ServiceContractAttribute(ConfigurationName = "EngineServerService.IEngineServer")]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IEngineServer
    {
        /// <summary>
        /// Method that will ping the engine to check if it's alive
        /// </summary>
        [OperationContractAttribute(Action = "http://tempuri.org/IEngineServer/Ping", ReplyAction = "http://tempuri.org/IEngineServer/PingResponse")]
        void Ping();
        
        /// <summary>
        /// Method that will ping the engine to check if it's alive
        /// </summary>
        [OperationContractAttribute(Action = "http://tempuri.org/IEngineServer/Ping", ReplyAction = "http://tempuri.org/IEngineServer/PingResponse")]
        System.Threading.Tasks.Task PingAsync();
        
        [OperationContractAttribute(Action = "http://tempuri.org/IEngineServer/OpenFile", ReplyAction = "http://tempuri.org/IEngineServer/OpenFileResponse")]
        bool OpenFile(uint sqlProcessId, short dbId, short fileId, string fileName);
        
        [OperationContractAttribute(Action = "http://tempuri.org/IEngineServer/OpenFile", ReplyAction = "http://tempuri.org/IEngineServer/OpenFileResponse")]
        System.Threading.Tasks.Task<bool> OpenFileAsync(uint sqlProcessId, short dbId, short fileId, string fileName);
        
        // CODEGEN: Generating message contract since the operation ReadFile is neither RPC nor document wrapped.
        [OperationContractAttribute(Action = "http://tempuri.org/IEngineServer/ReadFile", ReplyAction = "http://tempuri.org/IEngineServer/ReadFileResponse")]
        ReadFileResponse ReadFile(ReadFileRequest request);
        
        // CODEGEN: Generating message contract since the operation ReadFile is neither RPC nor document wrapped.
        [OperationContractAttribute(Action = "http://tempuri.org/IEngineServer/ReadFile", ReplyAction = "http://tempuri.org/IEngineServer/ReadFileResponse")]
        System.Threading.Tasks.Task<ReadFileResponse> ReadFileAsync(ReadFileRequest request);
        
        [OperationContractAttribute(Action = "http://tempuri.org/IEngineServer/CloseFile", ReplyAction = "http://tempuri.org/IEngineServer/CloseFileResponse")]
        void CloseFile(uint sqlProcessId, short dbId, short fileId, string fileName);
        
        [OperationContractAttribute(Action = "http://tempuri.org/IEngineServer/CloseFile", ReplyAction = "http://tempuri.org/IEngineServer/CloseFileResponse")]
        System.Threading.Tasks.Task CloseFileAsync(uint sqlProcessId, short dbId, short fileId, string fileName);
        
        /// <summary>
        /// Method that will stop the engine process
        /// </summary>
        [OperationContractAttribute(Action = "http://tempuri.org/IEngineServer/ExitEngine", ReplyAction = "http://tempuri.org/IEngineServer/ExitEngineResponse")]
        void ExitEngine();
        
        /// <summary>
        /// Method that will stop the engine process
        /// </summary>
        [OperationContractAttribute(Action = "http://tempuri.org/IEngineServer/ExitEngine", ReplyAction = "http://tempuri.org/IEngineServer/ExitEngineResponse")]
        System.Threading.Tasks.Task ExitEngineAsync();
        
        /// <summary>
        /// Method that will read product activation data
        /// </summary>
        [OperationContractAttribute(Action = "http://tempuri.org/IEngineServer/ActivationRead", ReplyAction = "http://tempuri.org/IEngineServer/ActivationReadResponse")]
        byte[] ActivationRead(SelsaRenProducts productId, string instanceName);
        
        /// <summary>
        /// Method that will read product activation data
        /// </summary>
        [OperationContractAttribute(Action = "http://tempuri.org/IEngineServer/ActivationRead", ReplyAction = "http://tempuri.org/IEngineServer/ActivationReadResponse")]
        System.Threading.Tasks.Task<byte[]> ActivationReadAsync(SelsaRenProducts productId, string instanceName);
        
        /// <summary>
        /// Method that will write product activation data
        /// </summary>
        [OperationContractAttribute(Action = "http://tempuri.org/IEngineServer/ActivationWrite", ReplyAction = "http://tempuri.org/IEngineServer/ActivationWriteResponse")]
        bool ActivationWrite(SelsaRenProducts productId, string instanceName, string data);
        
        /// <summary>
        /// Method that will write product activation data
        /// </summary>
        [OperationContractAttribute(Action = "http://tempuri.org/IEngineServer/ActivationWrite", ReplyAction = "http://tempuri.org/IEngineServer/ActivationWriteResponse")]
        System.Threading.Tasks.Task<bool> ActivationWriteAsync(SelsaRenProducts productId, string instanceName, string data);
        
        /// <summary>
        /// Method that will return engine server version
        /// </summary>
        [OperationContractAttribute(Action = "http://tempuri.org/IEngineServer/ServiceVersion", ReplyAction = "http://tempuri.org/IEngineServer/ServiceVersionResponse")]
        string ServiceVersion();
        
        /// <summary>
        /// Method that will return engine server version
        /// </summary>
        [OperationContractAttribute(Action = "http://tempuri.org/IEngineServer/ServiceVersion", ReplyAction = "http://tempuri.org/IEngineServer/ServiceVersionResponse")]
        System.Threading.Tasks.Task<string> ServiceVersionAsync();
    }
}
