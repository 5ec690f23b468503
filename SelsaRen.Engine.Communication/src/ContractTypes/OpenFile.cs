namespace SelsaRen.Engine.Communication.ContractTypes
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("MSBuild", "14.0.25420.1")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://tempuri.org/")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://tempuri.org/", IsNullable=false)]
	public partial class OpenFile
	{

		private uint sqlProcessIdField;
		
		private bool sqlProcessIdFieldSpecified;
		
		private short dbIdField;
		
		private bool dbIdFieldSpecified;
		
		private short fileIdField;
		
		private bool fileIdFieldSpecified;
		
		private string fileNameField;

		public uint sqlProcessId
		{
			get
			{
				return this.sqlProcessIdField;
			}
			set
			{
				this.sqlProcessIdField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool sqlProcessIdSpecified
		{
			get
			{
				return this.sqlProcessIdFieldSpecified;
			}
			set
			{
				this.sqlProcessIdFieldSpecified = value;
			}
		}

		public short dbId
		{
			get
			{
				return this.dbIdField;
			}
			set
			{
				this.dbIdField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool dbIdSpecified
		{
			get
			{
				return this.dbIdFieldSpecified;
			}
			set
			{
				this.dbIdFieldSpecified = value;
			}
		}

		public short fileId
		{
			get
			{
				return this.fileIdField;
			}
			set
			{
				this.fileIdField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool fileIdSpecified
		{
			get
			{
				return this.fileIdFieldSpecified;
			}
			set
			{
				this.fileIdFieldSpecified = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string fileName
		{
			get
			{
				return this.fileNameField;
			}
			set
			{
				this.fileNameField = value;
			}
		}
	}
}
