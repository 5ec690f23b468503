namespace SelsaRen.Engine.Communication.ContractTypes
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("MSBuild", "14.0.25420.1")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://tempuri.org/")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://tempuri.org/", IsNullable=false)]
	public partial class ReadFileResponse
	{

		private bool readFileResultField;
		
		private bool readFileResultFieldSpecified;
		
		private byte[] bufferField;
		
		private uint readBytesField;
		
		private bool readBytesFieldSpecified;

		public bool ReadFileResult
		{
			get
			{
				return this.readFileResultField;
			}
			set
			{
				this.readFileResultField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool ReadFileResultSpecified
		{
			get
			{
				return this.readFileResultFieldSpecified;
			}
			set
			{
				this.readFileResultFieldSpecified = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary", IsNullable=true)]
		public byte[] buffer
		{
			get
			{
				return this.bufferField;
			}
			set
			{
				this.bufferField = value;
			}
		}

		public uint readBytes
		{
			get
			{
				return this.readBytesField;
			}
			set
			{
				this.readBytesField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool readBytesSpecified
		{
			get
			{
				return this.readBytesFieldSpecified;
			}
			set
			{
				this.readBytesFieldSpecified = value;
			}
		}
	}
}
