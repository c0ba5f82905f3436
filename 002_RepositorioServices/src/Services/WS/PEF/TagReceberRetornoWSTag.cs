namespace Services.WS.PEF
{
	using System.Diagnostics;
	using System.Xml.Serialization;

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="DrateVio")]
	public partial class Tag {
		
		private string adesaoDataField;
		
		private string adesaoStatusField;
		
		private string tagNumeroField;
		
		private string tagPlacaField;
		
		private string tagStatusField;
		
		private string valepedagioIndicadorField;
		
		/// <remarks/>
		public string AdesaoData {
			get {
				return this.adesaoDataField;
			}
			set {
				this.adesaoDataField = value;
			}
		}
		
		/// <remarks/>
		public string AdesaoStatus {
			get {
				return this.adesaoStatusField;
			}
			set {
				this.adesaoStatusField = value;
			}
		}
		
		/// <remarks/>
		public string TagNumero {
			get {
				return this.tagNumeroField;
			}
			set {
				this.tagNumeroField = value;
			}
		}
		
		/// <remarks/>
		public string TagPlaca {
			get {
				return this.tagPlacaField;
			}
			set {
				this.tagPlacaField = value;
			}
		}
		
		/// <remarks/>
		public string TagStatus {
			get {
				return this.tagStatusField;
			}
			set {
				this.tagStatusField = value;
			}
		}
		
		/// <remarks/>
		public string ValepedagioIndicador {
			get {
				return this.valepedagioIndicadorField;
			}
			set {
				this.valepedagioIndicadorField = value;
			}
		}
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="DrateVio")]
	public partial class RetornoWSTag {
		
		private string codigoMensagemAdministradoraField;
		
		private string mensagemCompletaField;

		private bool erroField;

		private string favorecidoNomeField;

		private string favorecidoDocumentoNumeroField;

		private Tag[] tagField;

		/// <remarks/>
		public string CodigoMensagemAdministradora {
			get {
				return this.codigoMensagemAdministradoraField;
			}
			set {
				this.codigoMensagemAdministradoraField = value;
			}
		}
		
		/// <remarks/>
		public string MensagemCompleta {
			get {
				return this.mensagemCompletaField;
			}
			set {
				this.mensagemCompletaField = value;
			}
		}
		
		/// <remarks/>
		public bool Erro {
			get {
				return this.erroField;
			}
			set {
				this.erroField = value;
			}
		}

		/// <remarks/>
		public string FavorecidoNome {
			get {
				return this.favorecidoNomeField;
			}
			set {
				this.favorecidoNomeField = value;
			}
		}

		/// <remarks/>
		public string FavorecidoDocumentoNumero {
			get {
				return this.favorecidoDocumentoNumeroField;
			}
			set {
				this.favorecidoDocumentoNumeroField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("Tag")]
		public Tag[] Tag {
			get {
				return this.tagField;
			}
			set {
				this.tagField = value;
			}
		}
	}
}
