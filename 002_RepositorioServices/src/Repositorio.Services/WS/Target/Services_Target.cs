namespace Repositorio.Services.WS.Target {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Xml.Schema;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class AssociacaoSubstituicaoCartaoRequest {
        
        private string numeroNovoCartaoField;
        
        private string cpfPortadorCartaoField;
        
        private string cnpjCartaoEmpresarialField;
        
        private string numeroCartaoAnteriorField;
        
        private System.Nullable<int> motivoCancelamentoField;

        private bool motivoCancelamentoFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string NumeroNovoCartao {
            get {
                return this.numeroNovoCartaoField;
            }
            set {
                this.numeroNovoCartaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CpfPortadorCartao {
            get {
                return this.cpfPortadorCartaoField;
            }
            set {
                this.cpfPortadorCartaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CnpjCartaoEmpresarial {
            get {
                return this.cnpjCartaoEmpresarialField;
            }
            set {
                this.cnpjCartaoEmpresarialField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string NumeroCartaoAnterior {
            get {
                return this.numeroCartaoAnteriorField;
            }
            set {
                this.numeroCartaoAnteriorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> MotivoCancelamento {
            get {
                return this.motivoCancelamentoField;
            }
            set {
                this.motivoCancelamentoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MotivoCancelamentoSpecified {
            get {
                return this.motivoCancelamentoFieldSpecified;
            }
            set {
                this.motivoCancelamentoFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class InfoPortadorResponse {
        
        private string cpfField;
        
        private System.Nullable<System.DateTime> dataNascimentoField;

        private bool dataNascimentoFieldSpecified;
        
        private string nomeCompletoField;
        
        private string rntrcField;
        
        private string telefoneField;
        
        private string ufField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Cpf {
            get {
                return this.cpfField;
            }
            set {
                this.cpfField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> DataNascimento {
            get {
                return this.dataNascimentoField;
            }
            set {
                this.dataNascimentoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DataNascimentoSpecified {
            get {
                return this.dataNascimentoFieldSpecified;
            }
            set {
                this.dataNascimentoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string NomeCompleto {
            get {
                return this.nomeCompletoField;
            }
            set {
                this.nomeCompletoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Rntrc {
            get {
                return this.rntrcField;
            }
            set {
                this.rntrcField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Telefone {
            get {
                return this.telefoneField;
            }
            set {
                this.telefoneField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Uf {
            get {
                return this.ufField;
            }
            set {
                this.ufField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class InformacaoCartaoResponse {
        
        private ErroResponse erroField;
        
        private bool ativoField;

        private bool ativoFieldSpecified;
        
        private bool bloqueadoField;

        private bool bloqueadoFieldSpecified;
        
        private string cnpjEmpresarialField;
        
        private bool vinculadoField;

        private bool vinculadoFieldSpecified;
        
        private InfoPortadorResponse infoPortadorField;
        
        private LiberacaoCarga liberacaoCargaField;

        private bool liberacaoCargaFieldSpecified;
        
        private string administradoraCartaoField;
        
        private TipoPessoaProdutoCartao tipoPessoaCartaoField;

        private bool tipoPessoaCartaoFieldSpecified;
        
        private string infoProdutoCartaoField;
        
        private string numeroCartaoField;
        
        private StatusCartao statusCartaoField;

        private bool statusCartaoFieldSpecified;
        
        private System.Nullable<System.DateTime> validadeField;

        private bool validadeFieldSpecified;
        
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
        public bool Ativo {
            get {
                return this.ativoField;
            }
            set {
                this.ativoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AtivoSpecified {
            get {
                return this.ativoFieldSpecified;
            }
            set {
                this.ativoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool Bloqueado {
            get {
                return this.bloqueadoField;
            }
            set {
                this.bloqueadoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BloqueadoSpecified {
            get {
                return this.bloqueadoFieldSpecified;
            }
            set {
                this.bloqueadoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CnpjEmpresarial {
            get {
                return this.cnpjEmpresarialField;
            }
            set {
                this.cnpjEmpresarialField = value;
            }
        }
        
        /// <remarks/>
        public bool Vinculado {
            get {
                return this.vinculadoField;
            }
            set {
                this.vinculadoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VinculadoSpecified {
            get {
                return this.vinculadoFieldSpecified;
            }
            set {
                this.vinculadoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public InfoPortadorResponse InfoPortador {
            get {
                return this.infoPortadorField;
            }
            set {
                this.infoPortadorField = value;
            }
        }
        
        /// <remarks/>
        public LiberacaoCarga LiberacaoCarga {
            get {
                return this.liberacaoCargaField;
            }
            set {
                this.liberacaoCargaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LiberacaoCargaSpecified {
            get {
                return this.liberacaoCargaFieldSpecified;
            }
            set {
                this.liberacaoCargaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string AdministradoraCartao {
            get {
                return this.administradoraCartaoField;
            }
            set {
                this.administradoraCartaoField = value;
            }
        }
        
        /// <remarks/>
        public TipoPessoaProdutoCartao TipoPessoaCartao {
            get {
                return this.tipoPessoaCartaoField;
            }
            set {
                this.tipoPessoaCartaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TipoPessoaCartaoSpecified {
            get {
                return this.tipoPessoaCartaoFieldSpecified;
            }
            set {
                this.tipoPessoaCartaoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string InfoProdutoCartao {
            get {
                return this.infoProdutoCartaoField;
            }
            set {
                this.infoProdutoCartaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string NumeroCartao {
            get {
                return this.numeroCartaoField;
            }
            set {
                this.numeroCartaoField = value;
            }
        }
        
        /// <remarks/>
        public StatusCartao StatusCartao {
            get {
                return this.statusCartaoField;
            }
            set {
                this.statusCartaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StatusCartaoSpecified {
            get {
                return this.statusCartaoFieldSpecified;
            }
            set {
                this.statusCartaoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> Validade {
            get {
                return this.validadeField;
            }
            set {
                this.validadeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValidadeSpecified {
            get {
                return this.validadeFieldSpecified;
            }
            set {
                this.validadeFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tmsfrete.v2.targetmp.com.br")]
    public partial class InformacaoCartaoRequest {

        private string numeroCartaoField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string NumeroCartao {
            get {
                return this.numeroCartaoField;
            }
            set {
                this.numeroCartaoField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class ParcelaAdicionalResponse {
        
        private ErroResponse erroField;
        
        private string mensagemField;
        
        private int idOperacaoTransporteParcelaField;

        private bool idOperacaoTransporteParcelaFieldSpecified;
        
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
        public string Mensagem {
            get {
                return this.mensagemField;
            }
            set {
                this.mensagemField = value;
            }
        }
        
        /// <remarks/>
        public int IdOperacaoTransporteParcela {
            get {
                return this.idOperacaoTransporteParcelaField;
            }
            set {
                this.idOperacaoTransporteParcelaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdOperacaoTransporteParcelaSpecified {
            get {
                return this.idOperacaoTransporteParcelaFieldSpecified;
            }
            set {
                this.idOperacaoTransporteParcelaFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class ParcelaAdicionalRequest {
        
        private int idOperacaoTransporteField;

        private bool idOperacaoTransporteFieldSpecified;
        
        private string numeroCartaoField;
        
        private decimal valorField;

        private bool valorFieldSpecified;
        
        private System.DateTime dataVencimentoField;

        private bool dataVencimentoFieldSpecified;
        
        private string descricaoField;
        
        private bool automaticaField;

        private bool automaticaFieldSpecified;
        
        private string observacaoField;
        
        private System.Nullable<bool> deduzirImpostosField;

        private bool deduzirImpostosFieldSpecified;
        
        private System.Nullable<decimal> valorImpostoSestSenatField;

        private bool valorImpostoSestSenatFieldSpecified;
        
        private System.Nullable<decimal> valorImpostoIRRFField;

        private bool valorImpostoIRRFFieldSpecified;
        
        private System.Nullable<decimal> valorImpostoINSSField;

        private bool valorImpostoINSSFieldSpecified;
        
        private System.Nullable<decimal> valorImpostoISSField;

        private bool valorImpostoISSFieldSpecified;
        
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
        public string NumeroCartao {
            get {
                return this.numeroCartaoField;
            }
            set {
                this.numeroCartaoField = value;
            }
        }
        
        /// <remarks/>
        public decimal Valor {
            get {
                return this.valorField;
            }
            set {
                this.valorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorSpecified {
            get {
                return this.valorFieldSpecified;
            }
            set {
                this.valorFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime DataVencimento {
            get {
                return this.dataVencimentoField;
            }
            set {
                this.dataVencimentoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DataVencimentoSpecified {
            get {
                return this.dataVencimentoFieldSpecified;
            }
            set {
                this.dataVencimentoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Descricao {
            get {
                return this.descricaoField;
            }
            set {
                this.descricaoField = value;
            }
        }
        
        /// <remarks/>
        public bool Automatica {
            get {
                return this.automaticaField;
            }
            set {
                this.automaticaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AutomaticaSpecified {
            get {
                return this.automaticaFieldSpecified;
            }
            set {
                this.automaticaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Observacao {
            get {
                return this.observacaoField;
            }
            set {
                this.observacaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> DeduzirImpostos {
            get {
                return this.deduzirImpostosField;
            }
            set {
                this.deduzirImpostosField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DeduzirImpostosSpecified {
            get {
                return this.deduzirImpostosFieldSpecified;
            }
            set {
                this.deduzirImpostosFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> ValorImpostoSestSenat {
            get {
                return this.valorImpostoSestSenatField;
            }
            set {
                this.valorImpostoSestSenatField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorImpostoSestSenatSpecified {
            get {
                return this.valorImpostoSestSenatFieldSpecified;
            }
            set {
                this.valorImpostoSestSenatFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> ValorImpostoIRRF {
            get {
                return this.valorImpostoIRRFField;
            }
            set {
                this.valorImpostoIRRFField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorImpostoIRRFSpecified {
            get {
                return this.valorImpostoIRRFFieldSpecified;
            }
            set {
                this.valorImpostoIRRFFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> ValorImpostoINSS {
            get {
                return this.valorImpostoINSSField;
            }
            set {
                this.valorImpostoINSSField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorImpostoINSSSpecified {
            get {
                return this.valorImpostoINSSFieldSpecified;
            }
            set {
                this.valorImpostoINSSFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> ValorImpostoISS {
            get {
                return this.valorImpostoISSField;
            }
            set {
                this.valorImpostoISSField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorImpostoISSSpecified {
            get {
                return this.valorImpostoISSFieldSpecified;
            }
            set {
                this.valorImpostoISSFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class PagamentoParcelaIndividualResponse {
        
        private ErroResponse erroField;
        
        private string mensagemField;
        
        private bool agendadoAutomaticamenteField;

        private bool agendadoAutomaticamenteFieldSpecified;
        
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
        public string Mensagem {
            get {
                return this.mensagemField;
            }
            set {
                this.mensagemField = value;
            }
        }
        
        /// <remarks/>
        public bool AgendadoAutomaticamente {
            get {
                return this.agendadoAutomaticamenteField;
            }
            set {
                this.agendadoAutomaticamenteField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AgendadoAutomaticamenteSpecified {
            get {
                return this.agendadoAutomaticamenteFieldSpecified;
            }
            set {
                this.agendadoAutomaticamenteFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class PagamentoParcelaRequest {
        
        private int idOperacaoTransporteParcelaField;

        private bool idOperacaoTransporteParcelaFieldSpecified;
        
        /// <remarks/>
        public int idOperacaoTransporteParcela {
            get {
                return this.idOperacaoTransporteParcelaField;
            }
            set {
                this.idOperacaoTransporteParcelaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool idOperacaoTransporteParcelaSpecified {
            get {
                return this.idOperacaoTransporteParcelaFieldSpecified;
            }
            set {
                this.idOperacaoTransporteParcelaFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class DeclaracaoOperacaoTransporteResponse {
        
        private ErroResponse erroField;
        
        private int idOperacaoTransporteField;

        private bool idOperacaoTransporteFieldSpecified;
        
        private System.DateTime dataHoraRegistroField;

        private bool dataHoraRegistroFieldSpecified;
        
        private string numeroCIOTField;
        
        private string protocoloCIOTField;
        
        private bool dispensadoPelaANTTField;

        private bool dispensadoPelaANTTFieldSpecified;
        
        private string observacoesANTTField;
        
        private System.Nullable<int> idCompraValePedagioField;

        private bool idCompraValePedagioFieldSpecified;
        
        private int modoCompraValePedagioField;

        private bool modoCompraValePedagioFieldSpecified;
        
        private int[] idsParcelasOperacaoTransporteField;
        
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
        public System.DateTime DataHoraRegistro {
            get {
                return this.dataHoraRegistroField;
            }
            set {
                this.dataHoraRegistroField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DataHoraRegistroSpecified {
            get {
                return this.dataHoraRegistroFieldSpecified;
            }
            set {
                this.dataHoraRegistroFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string NumeroCIOT {
            get {
                return this.numeroCIOTField;
            }
            set {
                this.numeroCIOTField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ProtocoloCIOT {
            get {
                return this.protocoloCIOTField;
            }
            set {
                this.protocoloCIOTField = value;
            }
        }
        
        /// <remarks/>
        public bool DispensadoPelaANTT {
            get {
                return this.dispensadoPelaANTTField;
            }
            set {
                this.dispensadoPelaANTTField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DispensadoPelaANTTSpecified {
            get {
                return this.dispensadoPelaANTTFieldSpecified;
            }
            set {
                this.dispensadoPelaANTTFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ObservacoesANTT {
            get {
                return this.observacoesANTTField;
            }
            set {
                this.observacoesANTTField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> IdCompraValePedagio {
            get {
                return this.idCompraValePedagioField;
            }
            set {
                this.idCompraValePedagioField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdCompraValePedagioSpecified {
            get {
                return this.idCompraValePedagioFieldSpecified;
            }
            set {
                this.idCompraValePedagioFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int ModoCompraValePedagio {
            get {
                return this.modoCompraValePedagioField;
            }
            set {
                this.modoCompraValePedagioField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ModoCompraValePedagioSpecified {
            get {
                return this.modoCompraValePedagioFieldSpecified;
            }
            set {
                this.modoCompraValePedagioFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("int", Namespace="http://schemas.microsoft.com/2003/10/Serialization/Arrays", IsNullable=false)]
        public int[] IdsParcelasOperacaoTransporte {
            get {
                return this.idsParcelasOperacaoTransporteField;
            }
            set {
                this.idsParcelasOperacaoTransporteField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class DeclaracaoOperacaoTransporteRequest {
        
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
    public partial class InformacoesParcelasResponse {
        
        private decimal valorField;

        private bool valorFieldSpecified;
        
        private System.DateTime dataVencimentoField;

        private bool dataVencimentoFieldSpecified;
        
        private System.Nullable<System.DateTime> dataPagamentoField;

        private bool dataPagamentoFieldSpecified;
        
        private int numeroParcelaField;

        private bool numeroParcelaFieldSpecified;
        
        private string descricaoParcelaField;
        
        private bool canceladaField;

        private bool canceladaFieldSpecified;
        
        private string formaPagamentoField;
        
        private string statusParcelaField;
        
        private string observacaoField;
        
        /// <remarks/>
        public decimal Valor {
            get {
                return this.valorField;
            }
            set {
                this.valorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorSpecified {
            get {
                return this.valorFieldSpecified;
            }
            set {
                this.valorFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime DataVencimento {
            get {
                return this.dataVencimentoField;
            }
            set {
                this.dataVencimentoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DataVencimentoSpecified {
            get {
                return this.dataVencimentoFieldSpecified;
            }
            set {
                this.dataVencimentoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> DataPagamento {
            get {
                return this.dataPagamentoField;
            }
            set {
                this.dataPagamentoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DataPagamentoSpecified {
            get {
                return this.dataPagamentoFieldSpecified;
            }
            set {
                this.dataPagamentoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int NumeroParcela {
            get {
                return this.numeroParcelaField;
            }
            set {
                this.numeroParcelaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumeroParcelaSpecified {
            get {
                return this.numeroParcelaFieldSpecified;
            }
            set {
                this.numeroParcelaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DescricaoParcela {
            get {
                return this.descricaoParcelaField;
            }
            set {
                this.descricaoParcelaField = value;
            }
        }
        
        /// <remarks/>
        public bool Cancelada {
            get {
                return this.canceladaField;
            }
            set {
                this.canceladaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CanceladaSpecified {
            get {
                return this.canceladaFieldSpecified;
            }
            set {
                this.canceladaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FormaPagamento {
            get {
                return this.formaPagamentoField;
            }
            set {
                this.formaPagamentoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string StatusParcela {
            get {
                return this.statusParcelaField;
            }
            set {
                this.statusParcelaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Observacao {
            get {
                return this.observacaoField;
            }
            set {
                this.observacaoField = value;
            }
        }
    }
}
