namespace Repositorio.Services.WS.Target {

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class DetalhesQuitacaoResponse {
        
        private ErroResponse erroField;
        
        private int idOperacaoTransporteField;
        
        private bool idOperacaoTransporteFieldSpecified;
        
        private string cIOTField;
        
        private string municipioOrigemField;
        
        private string municipioDestinoField;

        private System.Nullable<System.DateTime> dataHoraInicioField;
        
        private bool dataHoraInicioFieldSpecified;
        private System.Nullable<System.DateTime> dataHoraTerminoField;
        
        private bool dataHoraTerminoFieldSpecified;
        
        private string cPFCNPJContratadoField;
        
        private System.Nullable<decimal> valorFreteField;
        
        private bool valorFreteFieldSpecified;
        
        private string nomeMotoristaField;
        
        private string cPFMotoristaField;
        
        private System.Nullable<decimal> valorContratadoField;
        
        private bool valorContratadoFieldSpecified;
        
        private string statusOperacaoField;
        
        private InformacoesParcelasResponse[] parcelasField;
        
        private DadosQuitacaoFreteResponse dadosQuitacaoField;
        
        private string mensagemRetornoField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ErroResponse Erro {
            get {
                return this.erroField;
            }
            set {
                this.erroField = value;
            }
        }
        
        /// <remarks/>
        public int IdOperacaoTransporte {
            get {
                return this.idOperacaoTransporteField;
            }
            set {
                this.idOperacaoTransporteField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdOperacaoTransporteSpecified {
            get {
                return this.idOperacaoTransporteFieldSpecified;
            }
            set {
                this.idOperacaoTransporteFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CIOT {
            get {
                return this.cIOTField;
            }
            set {
                this.cIOTField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string MunicipioOrigem {
            get {
                return this.municipioOrigemField;
            }
            set {
                this.municipioOrigemField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string MunicipioDestino {
            get {
                return this.municipioDestinoField;
            }
            set {
                this.municipioDestinoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> DataHoraInicio {
            get {
                return this.dataHoraInicioField;
            }
            set {
                this.dataHoraInicioField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DataHoraInicioSpecified {
            get {
                return this.dataHoraInicioFieldSpecified;
            }
            set {
                this.dataHoraInicioFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> DataHoraTermino {
            get {
                return this.dataHoraTerminoField;
            }
            set {
                this.dataHoraTerminoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DataHoraTerminoSpecified {
            get {
                return this.dataHoraTerminoFieldSpecified;
            }
            set {
                this.dataHoraTerminoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CPFCNPJContratado {
            get {
                return this.cPFCNPJContratadoField;
            }
            set {
                this.cPFCNPJContratadoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> ValorFrete {
            get {
                return this.valorFreteField;
            }
            set {
                this.valorFreteField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorFreteSpecified {
            get {
                return this.valorFreteFieldSpecified;
            }
            set {
                this.valorFreteFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string NomeMotorista {
            get {
                return this.nomeMotoristaField;
            }
            set {
                this.nomeMotoristaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CPFMotorista {
            get {
                return this.cPFMotoristaField;
            }
            set {
                this.cPFMotoristaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> ValorContratado {
            get {
                return this.valorContratadoField;
            }
            set {
                this.valorContratadoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorContratadoSpecified {
            get {
                return this.valorContratadoFieldSpecified;
            }
            set {
                this.valorContratadoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string StatusOperacao {
            get {
                return this.statusOperacaoField;
            }
            set {
                this.statusOperacaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public InformacoesParcelasResponse[] Parcelas {
            get {
                return this.parcelasField;
            }
            set {
                this.parcelasField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public DadosQuitacaoFreteResponse DadosQuitacao {
            get {
                return this.dadosQuitacaoField;
            }
            set {
                this.dadosQuitacaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string MensagemRetorno {
            get {
                return this.mensagemRetornoField;
            }
            set {
                this.mensagemRetornoField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class DadosQuitacaoFreteResponse {
        
        private decimal valorMercadoriaField;
        
        private bool valorMercadoriaFieldSpecified;
        
        private decimal pesoCarregadoMercadoriaField;
        
        private bool pesoCarregadoMercadoriaFieldSpecified;
        
        private int quantidadeCarregadaField;
        
        private bool quantidadeCarregadaFieldSpecified;
        
        private System.Nullable<int> tipoCalculoAvariaField;
        
        private bool tipoCalculoAvariaFieldSpecified;
        
        private bool encerraNaANTTField;
        
        private bool encerraNaANTTFieldSpecified;
        
        private System.Nullable<decimal> porcentagemToleranciaPesoField;
        
        private bool porcentagemToleranciaPesoFieldSpecified;
        
        private System.Nullable<int> tipoToleranciaPesoField;
        
        private bool tipoToleranciaPesoFieldSpecified;
        
        private System.Nullable<decimal> porcetagemPesoAMaiorField;
        
        private bool porcetagemPesoAMaiorFieldSpecified;
        
        private DadosQuitacaoFreteDocumentosResponse[] documentosQuitacaoField;
        
        private int[] idsTerminaisCarregamentoField;
        
        private bool quitaEmTodosTerminaisField;
        
        private bool quitaEmTodosTerminaisFieldSpecified;
        
        /// <remarks/>
        public decimal ValorMercadoria {
            get {
                return this.valorMercadoriaField;
            }
            set {
                this.valorMercadoriaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorMercadoriaSpecified {
            get {
                return this.valorMercadoriaFieldSpecified;
            }
            set {
                this.valorMercadoriaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public decimal PesoCarregadoMercadoria {
            get {
                return this.pesoCarregadoMercadoriaField;
            }
            set {
                this.pesoCarregadoMercadoriaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PesoCarregadoMercadoriaSpecified {
            get {
                return this.pesoCarregadoMercadoriaFieldSpecified;
            }
            set {
                this.pesoCarregadoMercadoriaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int QuantidadeCarregada {
            get {
                return this.quantidadeCarregadaField;
            }
            set {
                this.quantidadeCarregadaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool QuantidadeCarregadaSpecified {
            get {
                return this.quantidadeCarregadaFieldSpecified;
            }
            set {
                this.quantidadeCarregadaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> TipoCalculoAvaria {
            get {
                return this.tipoCalculoAvariaField;
            }
            set {
                this.tipoCalculoAvariaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TipoCalculoAvariaSpecified {
            get {
                return this.tipoCalculoAvariaFieldSpecified;
            }
            set {
                this.tipoCalculoAvariaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool EncerraNaANTT {
            get {
                return this.encerraNaANTTField;
            }
            set {
                this.encerraNaANTTField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EncerraNaANTTSpecified {
            get {
                return this.encerraNaANTTFieldSpecified;
            }
            set {
                this.encerraNaANTTFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> PorcentagemToleranciaPeso {
            get {
                return this.porcentagemToleranciaPesoField;
            }
            set {
                this.porcentagemToleranciaPesoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PorcentagemToleranciaPesoSpecified {
            get {
                return this.porcentagemToleranciaPesoFieldSpecified;
            }
            set {
                this.porcentagemToleranciaPesoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> TipoToleranciaPeso {
            get {
                return this.tipoToleranciaPesoField;
            }
            set {
                this.tipoToleranciaPesoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TipoToleranciaPesoSpecified {
            get {
                return this.tipoToleranciaPesoFieldSpecified;
            }
            set {
                this.tipoToleranciaPesoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> PorcetagemPesoAMaior {
            get {
                return this.porcetagemPesoAMaiorField;
            }
            set {
                this.porcetagemPesoAMaiorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PorcetagemPesoAMaiorSpecified {
            get {
                return this.porcetagemPesoAMaiorFieldSpecified;
            }
            set {
                this.porcetagemPesoAMaiorFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public DadosQuitacaoFreteDocumentosResponse[] DocumentosQuitacao {
            get {
                return this.documentosQuitacaoField;
            }
            set {
                this.documentosQuitacaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("int", Namespace="http://schemas.microsoft.com/2003/10/Serialization/Arrays", IsNullable=false)]
        public int[] IdsTerminaisCarregamento {
            get {
                return this.idsTerminaisCarregamentoField;
            }
            set {
                this.idsTerminaisCarregamentoField = value;
            }
        }
        
        /// <remarks/>
        public bool QuitaEmTodosTerminais {
            get {
                return this.quitaEmTodosTerminaisField;
            }
            set {
                this.quitaEmTodosTerminaisField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool QuitaEmTodosTerminaisSpecified {
            get {
                return this.quitaEmTodosTerminaisFieldSpecified;
            }
            set {
                this.quitaEmTodosTerminaisFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class DadosQuitacaoFreteDocumentosResponse {
        
        private string nomeDocumentoField;
        
        private string numeroIdentificadorDocumentoField;
        
        private bool obrigatorioField;
        
        private bool obrigatorioFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string NomeDocumento {
            get {
                return this.nomeDocumentoField;
            }
            set {
                this.nomeDocumentoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string NumeroIdentificadorDocumento {
            get {
                return this.numeroIdentificadorDocumentoField;
            }
            set {
                this.numeroIdentificadorDocumentoField = value;
            }
        }
        
        /// <remarks/>
        public bool Obrigatorio {
            get {
                return this.obrigatorioField;
            }
            set {
                this.obrigatorioField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ObrigatorioSpecified {
            get {
                return this.obrigatorioFieldSpecified;
            }
            set {
                this.obrigatorioFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class ObterDetalhesQuitacaoRequest {
        
        private int idOperacaoField;
        
        private bool idOperacaoFieldSpecified;
        
        /// <remarks/>
        public int IdOperacao {
            get {
                return this.idOperacaoField;
            }
            set {
                this.idOperacaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdOperacaoSpecified {
            get {
                return this.idOperacaoFieldSpecified;
            }
            set {
                this.idOperacaoFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class CadastroAtualizacaoDadosQuitacaoResponse {
        
        private ErroResponse erroField;
        
        private string mensagemRetornoField;
        
        private int idOperacaoField;
        
        private bool idOperacaoFieldSpecified;
        
        private DadosQuitacaoFreteResponse dadosQuitacaoField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ErroResponse Erro {
            get {
                return this.erroField;
            }
            set {
                this.erroField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string MensagemRetorno {
            get {
                return this.mensagemRetornoField;
            }
            set {
                this.mensagemRetornoField = value;
            }
        }
        
        /// <remarks/>
        public int IdOperacao {
            get {
                return this.idOperacaoField;
            }
            set {
                this.idOperacaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdOperacaoSpecified {
            get {
                return this.idOperacaoFieldSpecified;
            }
            set {
                this.idOperacaoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public DadosQuitacaoFreteResponse dadosQuitacao {
            get {
                return this.dadosQuitacaoField;
            }
            set {
                this.dadosQuitacaoField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class CadastroAtualizacaoDadosQuitacaoRequest {
        
        private int idOperacaoTransporteField;
        
        private bool idOperacaoTransporteFieldSpecified;
        
        private DadosQuitacaoFreteRequest dadosQuitacaoField;
        
        /// <remarks/>
        public int IdOperacaoTransporte {
            get {
                return this.idOperacaoTransporteField;
            }
            set {
                this.idOperacaoTransporteField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdOperacaoTransporteSpecified {
            get {
                return this.idOperacaoTransporteFieldSpecified;
            }
            set {
                this.idOperacaoTransporteFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public DadosQuitacaoFreteRequest DadosQuitacao {
            get {
                return this.dadosQuitacaoField;
            }
            set {
                this.dadosQuitacaoField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class DadosQuitacaoFreteRequest {
        
        private decimal valorMercadoriaField;
        
        private bool valorMercadoriaFieldSpecified;
        
        private decimal pesoCarregadoMercadoriaField;
        
        private bool pesoCarregadoMercadoriaFieldSpecified;
        
        private int quantidadeCarregadaField;
        
        private bool quantidadeCarregadaFieldSpecified;
        
        private System.Nullable<int> tipoCalculoAvariaField;
        
        private bool tipoCalculoAvariaFieldSpecified;
        
        private bool encerraNaANTTField;
        
        private bool encerraNaANTTFieldSpecified;
        
        private System.Nullable<decimal> porcentagemToleranciaPesoField;
        
        private bool porcentagemToleranciaPesoFieldSpecified;
        
        private System.Nullable<int> tipoToleranciaPesoField;
        
        private bool tipoToleranciaPesoFieldSpecified;
        
        private System.Nullable<decimal> porcetagemPesoAMaiorField;
        
        private bool porcetagemPesoAMaiorFieldSpecified;
        
        private DadosQuitacaoFreteDocumentosRequest[] documentosQuitacaoField;
        
        private int[] idsTerminaisCarregamentoField;
        
        private bool quitaEmTodosTerminaisField;
        
        private bool quitaEmTodosTerminaisFieldSpecified;
        
        /// <remarks/>
        public decimal ValorMercadoria {
            get {
                return this.valorMercadoriaField;
            }
            set {
                this.valorMercadoriaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorMercadoriaSpecified {
            get {
                return this.valorMercadoriaFieldSpecified;
            }
            set {
                this.valorMercadoriaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public decimal PesoCarregadoMercadoria {
            get {
                return this.pesoCarregadoMercadoriaField;
            }
            set {
                this.pesoCarregadoMercadoriaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PesoCarregadoMercadoriaSpecified {
            get {
                return this.pesoCarregadoMercadoriaFieldSpecified;
            }
            set {
                this.pesoCarregadoMercadoriaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int QuantidadeCarregada {
            get {
                return this.quantidadeCarregadaField;
            }
            set {
                this.quantidadeCarregadaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool QuantidadeCarregadaSpecified {
            get {
                return this.quantidadeCarregadaFieldSpecified;
            }
            set {
                this.quantidadeCarregadaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> TipoCalculoAvaria {
            get {
                return this.tipoCalculoAvariaField;
            }
            set {
                this.tipoCalculoAvariaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TipoCalculoAvariaSpecified {
            get {
                return this.tipoCalculoAvariaFieldSpecified;
            }
            set {
                this.tipoCalculoAvariaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool EncerraNaANTT {
            get {
                return this.encerraNaANTTField;
            }
            set {
                this.encerraNaANTTField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EncerraNaANTTSpecified {
            get {
                return this.encerraNaANTTFieldSpecified;
            }
            set {
                this.encerraNaANTTFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> PorcentagemToleranciaPeso {
            get {
                return this.porcentagemToleranciaPesoField;
            }
            set {
                this.porcentagemToleranciaPesoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PorcentagemToleranciaPesoSpecified {
            get {
                return this.porcentagemToleranciaPesoFieldSpecified;
            }
            set {
                this.porcentagemToleranciaPesoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> TipoToleranciaPeso {
            get {
                return this.tipoToleranciaPesoField;
            }
            set {
                this.tipoToleranciaPesoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TipoToleranciaPesoSpecified {
            get {
                return this.tipoToleranciaPesoFieldSpecified;
            }
            set {
                this.tipoToleranciaPesoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> PorcetagemPesoAMaior {
            get {
                return this.porcetagemPesoAMaiorField;
            }
            set {
                this.porcetagemPesoAMaiorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PorcetagemPesoAMaiorSpecified {
            get {
                return this.porcetagemPesoAMaiorFieldSpecified;
            }
            set {
                this.porcetagemPesoAMaiorFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public DadosQuitacaoFreteDocumentosRequest[] DocumentosQuitacao {
            get {
                return this.documentosQuitacaoField;
            }
            set {
                this.documentosQuitacaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("int", Namespace="http://schemas.microsoft.com/2003/10/Serialization/Arrays", IsNullable=false)]
        public int[] IdsTerminaisCarregamento {
            get {
                return this.idsTerminaisCarregamentoField;
            }
            set {
                this.idsTerminaisCarregamentoField = value;
            }
        }
        
        /// <remarks/>
        public bool QuitaEmTodosTerminais {
            get {
                return this.quitaEmTodosTerminaisField;
            }
            set {
                this.quitaEmTodosTerminaisField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool QuitaEmTodosTerminaisSpecified {
            get {
                return this.quitaEmTodosTerminaisFieldSpecified;
            }
            set {
                this.quitaEmTodosTerminaisFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class DadosQuitacaoFreteDocumentosRequest {
        
        private string nomeDocumentoField;
        
        private string numeroIdentificadorDocumentoField;
        
        private bool obrigatorioField;
        
        private bool obrigatorioFieldSpecified;
        
        private System.Nullable<bool> documentoGeradoDestinoField;
        
        private bool documentoGeradoDestinoFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string NomeDocumento {
            get {
                return this.nomeDocumentoField;
            }
            set {
                this.nomeDocumentoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string NumeroIdentificadorDocumento {
            get {
                return this.numeroIdentificadorDocumentoField;
            }
            set {
                this.numeroIdentificadorDocumentoField = value;
            }
        }
        
        /// <remarks/>
        public bool Obrigatorio {
            get {
                return this.obrigatorioField;
            }
            set {
                this.obrigatorioField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ObrigatorioSpecified {
            get {
                return this.obrigatorioFieldSpecified;
            }
            set {
                this.obrigatorioFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> DocumentoGeradoDestino {
            get {
                return this.documentoGeradoDestinoField;
            }
            set {
                this.documentoGeradoDestinoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DocumentoGeradoDestinoSpecified {
            get {
                return this.documentoGeradoDestinoFieldSpecified;
            }
            set {
                this.documentoGeradoDestinoFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class FinalizacaoOperacaoTransporteResponse {
        
        private ErroResponse erroField;
        
        private string mensagemRetornoField;
        
        private System.DateTime dataHoraFinalizacaoField;
        
        private bool dataHoraFinalizacaoFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ErroResponse Erro {
            get {
                return this.erroField;
            }
            set {
                this.erroField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string MensagemRetorno {
            get {
                return this.mensagemRetornoField;
            }
            set {
                this.mensagemRetornoField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime DataHoraFinalizacao {
            get {
                return this.dataHoraFinalizacaoField;
            }
            set {
                this.dataHoraFinalizacaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DataHoraFinalizacaoSpecified {
            get {
                return this.dataHoraFinalizacaoFieldSpecified;
            }
            set {
                this.dataHoraFinalizacaoFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class FinalizacaoOperacaoTransporteRequest {
        
        private int idOperacaoTransporteField;
        
        private bool idOperacaoTransporteFieldSpecified;
        
        /// <remarks/>
        public int IdOperacaoTransporte {
            get {
                return this.idOperacaoTransporteField;
            }
            set {
                this.idOperacaoTransporteField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdOperacaoTransporteSpecified {
            get {
                return this.idOperacaoTransporteFieldSpecified;
            }
            set {
                this.idOperacaoTransporteFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class RetificacaoOperacaoTransporteResponse {
        
        private ErroResponse erroField;
        
        private int idOperacaoTransporteField;
        
        private bool idOperacaoTransporteFieldSpecified;
        
        private int idRetificacaoOperacaoTransporteField;
        
        private bool idRetificacaoOperacaoTransporteFieldSpecified;
        
        private System.DateTime dataHoraRetificacaoField;
        
        private bool dataHoraRetificacaoFieldSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ErroResponse Erro {
            get {
                return this.erroField;
            }
            set {
                this.erroField = value;
            }
        }
        
        /// <remarks/>
        public int IdOperacaoTransporte {
            get {
                return this.idOperacaoTransporteField;
            }
            set {
                this.idOperacaoTransporteField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdOperacaoTransporteSpecified {
            get {
                return this.idOperacaoTransporteFieldSpecified;
            }
            set {
                this.idOperacaoTransporteFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int IdRetificacaoOperacaoTransporte {
            get {
                return this.idRetificacaoOperacaoTransporteField;
            }
            set {
                this.idRetificacaoOperacaoTransporteField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdRetificacaoOperacaoTransporteSpecified {
            get {
                return this.idRetificacaoOperacaoTransporteFieldSpecified;
            }
            set {
                this.idRetificacaoOperacaoTransporteFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime DataHoraRetificacao {
            get {
                return this.dataHoraRetificacaoField;
            }
            set {
                this.dataHoraRetificacaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DataHoraRetificacaoSpecified {
            get {
                return this.dataHoraRetificacaoFieldSpecified;
            }
            set {
                this.dataHoraRetificacaoFieldSpecified = value;
            }
        }
    }
}
