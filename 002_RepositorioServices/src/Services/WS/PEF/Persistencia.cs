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
	public partial class RetornoWSDrateVio {
		
		private object dataObjectField;
		
		private int grupoPEFField;
		
		private int empresaPEFField;
		
		private long sequenciaPEFField;
		
		private int grupoParcelaField;
		
		private int empresaParcelaField;
		
		private int filialParcelaField;
		
		private int unidadeParcelaField;

		private long sequenciaParcelaField;

		private string dataPagamentoParcelaField;

		private int codigoMensagemAdministradoraField;
		
		private bool sucessoField;
		
		private int codigoSituacaoDrateVioField;
		
		private string codigoSituacaoAdministradoraField;

		private string idViagemAdministradoraField;

		private string numeroProtocoloField;

		private string numeroEncerramentoField;
		
		private string numeroCancelamentoField;

		private string valorPedagioField;

		private string numeroCIOTField;

		private SituacaoEnvio situacaoEnvioField;

		private byte[] eFretePdfField;

		private string mensagemCompletaField;
		
		/// <remarks/>
		public object DataObject {
			get {
				return this.dataObjectField;
			}
			set {
				this.dataObjectField = value;
			}
		}
		
		/// <remarks/>
		public int GrupoPEF {
			get {
				return this.grupoPEFField;
			}
			set {
				this.grupoPEFField = value;
			}
		}
		
		/// <remarks/>
		public int EmpresaPEF {
			get {
				return this.empresaPEFField;
			}
			set {
				this.empresaPEFField = value;
			}
		}
		
		/// <remarks/>
		public long SequenciaPEF {
			get {
				return this.sequenciaPEFField;
			}
			set {
				this.sequenciaPEFField = value;
			}
		}
		
		/// <remarks/>
		public int GrupoParcela {
			get {
				return this.grupoParcelaField;
			}
			set {
				this.grupoParcelaField = value;
			}
		}
		
		/// <remarks/>
		public int EmpresaParcela {
			get {
				return this.empresaParcelaField;
			}
			set {
				this.empresaParcelaField = value;
			}
		}
		
		/// <remarks/>
		public int FilialParcela {
			get {
				return this.filialParcelaField;
			}
			set {
				this.filialParcelaField = value;
			}
		}
		
		/// <remarks/>
		public int UnidadeParcela {
			get {
				return this.unidadeParcelaField;
			}
			set {
				this.unidadeParcelaField = value;
			}
		}
		
		/// <remarks/>
		public long SequenciaParcela {
			get {
				return this.sequenciaParcelaField;
			}
			set {
				this.sequenciaParcelaField = value;
			}
		}

		/// <remarks/>
		public string DataPagamentoParcela {
			get {
				return this.dataPagamentoParcelaField;
			}
			set {
				this.dataPagamentoParcelaField = value;
			}
		}
		
		/// <remarks/>
		public int CodigoMensagemAdministradora {
			get {
				return this.codigoMensagemAdministradoraField;
			}
			set {
				this.codigoMensagemAdministradoraField = value;
			}
		}
		
		/// <remarks/>
		public bool Sucesso {
			get {
				return this.sucessoField;
			}
			set {
				this.sucessoField = value;
			}
		}
		
		/// <remarks/>
		public int CodigoSituacaoDrateVio {
			get {
				return this.codigoSituacaoDrateVioField;
			}
			set {
				this.codigoSituacaoDrateVioField = value;
			}
		}
		
		/// <remarks/>
		public string CodigoSituacaoAdministradora {
			get {
				return this.codigoSituacaoAdministradoraField;
			}
			set {
				this.codigoSituacaoAdministradoraField = value;
			}
		}
		
		/// <remarks/>
		public string IdViagemAdministradora {
			get {
				return this.idViagemAdministradoraField;
			}
			set {
				this.idViagemAdministradoraField = value;
			}
		}
		
		/// <remarks/>
		public string NumeroProtocolo {
			get {
				return this.numeroProtocoloField;
			}
			set {
				this.numeroProtocoloField = value;
			}
		}
		
		/// <remarks/>
		public string NumeroEncerramento {
			get {
				return this.numeroEncerramentoField;
			}
			set {
				this.numeroEncerramentoField = value;
			}
		}
		
		/// <remarks/>
		public string NumeroCancelamento {
			get {
				return this.numeroCancelamentoField;
			}
			set {
				this.numeroCancelamentoField = value;
			}
		}
		
		/// <remarks/>
		public string ValorPedagio {
			get {
				return this.valorPedagioField;
			}
			set {
				this.valorPedagioField = value;
			}
		}
		
		/// <remarks/>
		public string NumeroCIOT {
			get {
				return this.numeroCIOTField;
			}
			set {
				this.numeroCIOTField = value;
			}
		}
		
		/// <remarks/>
		public SituacaoEnvio SituacaoEnvio {
			get {
				return this.situacaoEnvioField;
			}
			set {
				this.situacaoEnvioField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
		public byte[] EFretePdf {
			get {
				return this.eFretePdfField;
			}
			set {
				this.eFretePdfField = value;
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
	}
}
