using System.CodeDom.Compiler;
using System.ServiceModel;

namespace SelsaRen.Engine.Communication.EngineServerService
{
    /// <summary>
    /// Container for ReadFile operation request
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [MessageContractAttribute(WrapperName = "ReadFile", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ReadFileRequest
    {    
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
        public uint sqlProcessId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 1)]
        public short dbId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 2)]
        public short fileId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 3)]
        public string fileName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 4)]
        public ulong offset;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 5)]
        public uint length;
        
        public ReadFileRequest()
        {
        }
        
        public ReadFileRequest(uint sqlProcessId, short dbId, short fileId, string fileName, ulong offset, uint length)
        {
            this.sqlProcessId = sqlProcessId;
            this.dbId = dbId;
            this.fileId = fileId;
            this.fileName = fileName;
            this.offset = offset;
            this.length = length;
        }
    }
}
