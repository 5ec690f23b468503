using SelsaRen.Activation;
using System.Threading.Tasks;

namespace SelsaRen.Engine.Communication.EngineServerService
{
    /// <summary>
    /// Client that proxies the calls to the engine  
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class EngineServerClient : System.ServiceModel.ClientBase<EngineServerService.IEngineServer>, EngineServerService.IEngineServer
    {
        public EngineServerClient()
        {
        }

        public EngineServerClient(string endpointConfigurationName) :
                base(endpointConfigurationName)
        {
        }

        public EngineServerClient(string endpointConfigurationName, string remoteAddress) :
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public EngineServerClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public EngineServerClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {
        }

        public void Ping()
        {
            base.Channel.Ping();
        }

        public Task PingAsync()
        {
            return base.Channel.PingAsync();
        }

        public bool OpenFile(uint sqlProcessId, short dbId, short fileId, string fileName)
        {
            return base.Channel.OpenFile(sqlProcessId, dbId, fileId, fileName);
        }

        public Task<bool> OpenFileAsync(uint sqlProcessId, short dbId, short fileId, string fileName)
        {
            return base.Channel.OpenFileAsync(sqlProcessId, dbId, fileId, fileName);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        EngineServerService.ReadFileResponse EngineServerService.IEngineServer.ReadFile(EngineServerService.ReadFileRequest request)
        {
            return base.Channel.ReadFile(request);
        }

        public bool ReadFile(uint sqlProcessId, short dbId, short fileId, string fileName, ulong offset, uint length, out byte[] buffer, out uint readBytes)
        {
            EngineServerService.ReadFileRequest inValue = new EngineServerService.ReadFileRequest();
            inValue.sqlProcessId = sqlProcessId;
            inValue.dbId = dbId;
            inValue.fileId = fileId;
            inValue.fileName = fileName;
            inValue.offset = offset;
            inValue.length = length;
            EngineServerService.ReadFileResponse retVal = ((EngineServerService.IEngineServer)(this)).ReadFile(inValue);
            buffer = retVal.buffer;
            readBytes = retVal.readBytes;
            return retVal.ReadFileResult;
        }

        public Task<ReadFileResponse> ReadFileAsync(ReadFileRequest request)
        {
            return base.Channel.ReadFileAsync(request);
        }

        public void CloseFile(uint sqlProcessId, short dbId, short fileId, string fileName)
        {
            base.Channel.CloseFile(sqlProcessId, dbId, fileId, fileName);
        }

        public Task CloseFileAsync(uint sqlProcessId, short dbId, short fileId, string fileName)
        {
            return base.Channel.CloseFileAsync(sqlProcessId, dbId, fileId, fileName);
        }

        public void ExitEngine()
        {
            base.Channel.ExitEngine();
        }

        public Task ExitEngineAsync()
        {
            return base.Channel.ExitEngineAsync();
        }

        public byte[] ActivationRead(SelsaRenProducts productId, string instanceName)
        {
            return base.Channel.ActivationRead(productId, instanceName);
        }

        public Task<byte[]> ActivationReadAsync(SelsaRenProducts productId, string instanceName)
        {
            return base.Channel.ActivationReadAsync(productId, instanceName);
        }

        public bool ActivationWrite(SelsaRenProducts productId, string instanceName, string data)
        {
            return base.Channel.ActivationWrite(productId, instanceName, data);
        }

        public Task<bool> ActivationWriteAsync(SelsaRenProducts productId, string instanceName, string data)
        {
            return base.Channel.ActivationWriteAsync(productId, instanceName, data);
        }

        public string ServiceVersion()
        {
            return base.Channel.ServiceVersion();
        }

        public Task<string> ServiceVersionAsync()
        {
            return base.Channel.ServiceVersionAsync();
        }
    }

}
