namespace Services.WS.SimConsulta
{
	using System.Diagnostics;
	using System.Xml.Serialization;
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="DrateVio")]
	public partial class RetornoWSSimConsulta {
		
		private bool erroField;
		
		private string mensagemField;
		
		/// <remarks/>
		public bool erro {
			get {
				return this.erroField;
			}
			set {
				this.erroField = value;
			}
		}
		
		/// <remarks/>
		public string mensagem {
			get {
				return this.mensagemField;
			}
			set {
				this.mensagemField = value;
			}
		}
	}
}
