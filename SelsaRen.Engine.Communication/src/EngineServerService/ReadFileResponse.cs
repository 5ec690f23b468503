using System.CodeDom.Compiler;
using System.ServiceModel;

namespace SelsaRen.Engine.Communication.EngineServerService
{
    /// <summary>
    /// Container for ReadFile operation response
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [MessageContractAttribute(WrapperName = "ReadFileResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ReadFileResponse
    {    
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
        public bool ReadFileResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 1)]
        public byte[] buffer;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 2)]
        public uint readBytes;
        
        public ReadFileResponse()
        {
        }
        
        public ReadFileResponse(bool ReadFileResult, byte[] buffer, uint readBytes)
        {
            this.ReadFileResult = ReadFileResult;
            this.buffer = buffer;
            this.readBytes = readBytes;
        }
    }
}
