using System.Xml.Serialization;

namespace SelsaRen.Engine.Communication.ContractTypes
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MSBuild", "14.0.25420.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.datacontract.org/2004/07/SelsaRen.Activation")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://schemas.datacontract.org/2004/07/SelsaRen.Activation", IsNullable = true)]
    public enum SelsaRenProducts
    {    
        Recover2014,
        
        Comply2014,
        
        DataDiff2014,
        
        Diff2014,
        
        DiffAPI2014,
        
        Doc2014,
        
        Restore2014,
        
        Log2014,
        
        LogAPI2014,
        
        Monitor2014,
        
        Audit2014,
        
        AuditViewer2014,
        
        Build2014,
        
        Clean2014,
        
        Profile2014,
        
        Script2014,
        
        SourceControl2014,
        
        SourceControl2015,
        
        Generate2015,
        
        Doc2015,
        
        Monitor2015,
        
        Diff2015,
        
        Manage2015,
        
        Trigger2015,
        
        Audit2015,
        
        DataDiff2015,
        
        Build2015,
        
        Log2015,
        
        Log2016,
        
        Backup2016,
        
        Monitor2016,
        
        DataDiff2016,
        
        Generate2016,

        Doc2016,

        SourceControl2016,

        Build2016,

        Diff2016,

        Audit2016,
        
        zaltaNexLog2016,
        
        Script2016,

        Trigger2016,

        Clean2016,
        
        DLM2016,
        
        Restore2016,
        
        Recover2016,
        
        Defrag2016,
        
        UnitTest2016,
    }
}
