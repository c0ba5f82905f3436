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
	public partial class RetornoWSRoterizacao {
		
		private string codigoMensagemAdministradoraField;
		
		private string mensagemCompletaField;
		
		private bool erroField;
		
		private string pedagioKmField;
		
		private string pedagioValorField;
		
		private string rotaIDField;
		
		private string anttNomeField;
		
		private string anttRntrcSituacaoField;
		
		private string anttRntrcValidadeField;
		
		private string anttRntrcTipoField;
		
		private string anttRntrcEquiparadoTacField;
		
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
		public string PedagioKm {
			get {
				return this.pedagioKmField;
			}
			set {
				this.pedagioKmField = value;
			}
		}
		
		/// <remarks/>
		public string PedagioValor {
			get {
				return this.pedagioValorField;
			}
			set {
				this.pedagioValorField = value;
			}
		}
		
		/// <remarks/>
		public string RotaID {
			get {
				return this.rotaIDField;
			}
			set {
				this.rotaIDField = value;
			}
		}
		
		/// <remarks/>
		public string AnttNome {
			get {
				return this.anttNomeField;
			}
			set {
				this.anttNomeField = value;
			}
		}
		
		/// <remarks/>
		public string AnttRntrcSituacao {
			get {
				return this.anttRntrcSituacaoField;
			}
			set {
				this.anttRntrcSituacaoField = value;
			}
		}
		
		/// <remarks/>
		public string AnttRntrcValidade {
			get {
				return this.anttRntrcValidadeField;
			}
			set {
				this.anttRntrcValidadeField = value;
			}
		}
		
		/// <remarks/>
		public string AnttRntrcTipo {
			get {
				return this.anttRntrcTipoField;
			}
			set {
				this.anttRntrcTipoField = value;
			}
		}
		
		/// <remarks/>
		public string AnttRntrcEquiparadoTac {
			get {
				return this.anttRntrcEquiparadoTacField;
			}
			set {
				this.anttRntrcEquiparadoTacField = value;
			}
		}
	}
}
