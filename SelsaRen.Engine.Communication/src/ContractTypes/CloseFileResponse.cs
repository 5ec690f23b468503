namespace SelsaRen.Engine.Communication.ContractTypes
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("MSBuild", "14.0.25420.1")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://tempuri.org/")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://tempuri.org/", IsNullable=false)]
	public partial class CloseFileResponse
	{
	}
}
