namespace Repositorio.Services.WS.Target {
    using System.Xml.Serialization;
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class CombustivelAvulsoCartaoRequest {
        
        private string numeroCartaoField;
        
        private decimal valorField;
        
        private bool valorFieldSpecified;
        
        private string comentarioField;
        
        private System.Nullable<int> idCentroDeCustoField;
        
        private bool idCentroDeCustoFieldSpecified;
        
        private System.Nullable<long> nSUField;
        
        private bool nSUFieldSpecified;
        
        private string idIntegradorField;
        
        private System.Nullable<bool> processarManualmenteField;
        
        private bool processarManualmenteFieldSpecified;
        
        private string numeroDocumentoEmbarqueField;
        
        private string placaField;

        private string itemFinanceiroField;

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
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Comentario {
            get {
                return this.comentarioField;
            }
            set {
                this.comentarioField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> IdCentroDeCusto {
            get {
                return this.idCentroDeCustoField;
            }
            set {
                this.idCentroDeCustoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdCentroDeCustoSpecified {
            get {
                return this.idCentroDeCustoFieldSpecified;
            }
            set {
                this.idCentroDeCustoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<long> NSU {
            get {
                return this.nSUField;
            }
            set {
                this.nSUField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NSUSpecified {
            get {
                return this.nSUFieldSpecified;
            }
            set {
                this.nSUFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string IdIntegrador {
            get {
                return this.idIntegradorField;
            }
            set {
                this.idIntegradorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> ProcessarManualmente {
            get {
                return this.processarManualmenteField;
            }
            set {
                this.processarManualmenteField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProcessarManualmenteSpecified {
            get {
                return this.processarManualmenteFieldSpecified;
            }
            set {
                this.processarManualmenteFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string NumeroDocumentoEmbarque {
            get {
                return this.numeroDocumentoEmbarqueField;
            }
            set {
                this.numeroDocumentoEmbarqueField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string Placa {
            get { return placaField; }
            set { placaField = value; }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string ItemFinanceiro {
            get { return itemFinanceiroField; }
            set { itemFinanceiroField = value; }
        }


    }

/// <remarks/>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class BuscaPagamentoAvulsoCartaoResponse {
        
        private ErroResponse erroField;
        
        private System.DateTime dataCompraField;
        
        private bool dataCompraFieldSpecified;
        
        private string numeroCartaoField;
        
        private decimal valorField;
        
        private bool valorFieldSpecified;
        
        private string comentarioField;
        
        private string situacaoTransacaoField;

        private string itemFinanceiroField;

        private string numeroDocumentoEmbarqueField;
        
        private string placaField;
        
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
        public System.DateTime DataCompra {
            get {
                return this.dataCompraField;
            }
            set {
                this.dataCompraField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DataCompraSpecified {
            get {
                return this.dataCompraFieldSpecified;
            }
            set {
                this.dataCompraFieldSpecified = value;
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
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Comentario {
            get {
                return this.comentarioField;
            }
            set {
                this.comentarioField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string SituacaoTransacao {
            get {
                return this.situacaoTransacaoField;
            }
            set {
                this.situacaoTransacaoField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string ItemFinanceiro {
            get { return itemFinanceiroField; }
            set { itemFinanceiroField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string NumeroDocumentoEmbarque {
            get {
                return this.numeroDocumentoEmbarqueField;
            }
            set {
                this.numeroDocumentoEmbarqueField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Placa {
            get {
                return this.placaField;
            }
            set {
                this.placaField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class ResultadoPaginadoBuscaPagamentoAvulsoCartaoResponse {
        
        private ErroResponse erroField;
        
        private BuscaPagamentoAvulsoCartaoResponse[] itensField;
        
        private int numeroPaginaField;
        
        private bool numeroPaginaFieldSpecified;
        
        private int quantidadeItensPorPaginaField;
        
        private bool quantidadeItensPorPaginaFieldSpecified;
        
        private int quantidadeTotalItensField;
        
        private bool quantidadeTotalItensFieldSpecified;
        
        private int quantidadeTotalPaginasField;
        
        private bool quantidadeTotalPaginasFieldSpecified;
        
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
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public BuscaPagamentoAvulsoCartaoResponse[] Itens {
            get {
                return this.itensField;
            }
            set {
                this.itensField = value;
            }
        }
        
        /// <remarks/>
        public int NumeroPagina {
            get {
                return this.numeroPaginaField;
            }
            set {
                this.numeroPaginaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumeroPaginaSpecified {
            get {
                return this.numeroPaginaFieldSpecified;
            }
            set {
                this.numeroPaginaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int QuantidadeItensPorPagina {
            get {
                return this.quantidadeItensPorPaginaField;
            }
            set {
                this.quantidadeItensPorPaginaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool QuantidadeItensPorPaginaSpecified {
            get {
                return this.quantidadeItensPorPaginaFieldSpecified;
            }
            set {
                this.quantidadeItensPorPaginaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int QuantidadeTotalItens {
            get {
                return this.quantidadeTotalItensField;
            }
            set {
                this.quantidadeTotalItensField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool QuantidadeTotalItensSpecified {
            get {
                return this.quantidadeTotalItensFieldSpecified;
            }
            set {
                this.quantidadeTotalItensFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int QuantidadeTotalPaginas {
            get {
                return this.quantidadeTotalPaginasField;
            }
            set {
                this.quantidadeTotalPaginasField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool QuantidadeTotalPaginasSpecified {
            get {
                return this.quantidadeTotalPaginasFieldSpecified;
            }
            set {
                this.quantidadeTotalPaginasFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class BuscaPagamentoAvulsoCartaoRequest {
        
        private int quantidadeItensPorPaginaField;
        
        private bool quantidadeItensPorPaginaFieldSpecified;
        
        private int numeroPaginaField;
        
        private bool numeroPaginaFieldSpecified;
        
        private System.Nullable<System.DateTime> dataInicioPeriodoField;
        
        private bool dataInicioPeriodoFieldSpecified;
        
        private System.Nullable<System.DateTime> dataFimPeriodoField;
        
        private bool dataFimPeriodoFieldSpecified;
        
        private System.Nullable<int> idTransacaoField;
        
        private bool idTransacaoFieldSpecified;
        
        /// <remarks/>
        public int QuantidadeItensPorPagina {
            get {
                return this.quantidadeItensPorPaginaField;
            }
            set {
                this.quantidadeItensPorPaginaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool QuantidadeItensPorPaginaSpecified {
            get {
                return this.quantidadeItensPorPaginaFieldSpecified;
            }
            set {
                this.quantidadeItensPorPaginaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int NumeroPagina {
            get {
                return this.numeroPaginaField;
            }
            set {
                this.numeroPaginaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumeroPaginaSpecified {
            get {
                return this.numeroPaginaFieldSpecified;
            }
            set {
                this.numeroPaginaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> DataInicioPeriodo {
            get {
                return this.dataInicioPeriodoField;
            }
            set {
                this.dataInicioPeriodoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DataInicioPeriodoSpecified {
            get {
                return this.dataInicioPeriodoFieldSpecified;
            }
            set {
                this.dataInicioPeriodoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> DataFimPeriodo {
            get {
                return this.dataFimPeriodoField;
            }
            set {
                this.dataFimPeriodoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DataFimPeriodoSpecified {
            get {
                return this.dataFimPeriodoFieldSpecified;
            }
            set {
                this.dataFimPeriodoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> IdTransacao {
            get {
                return this.idTransacaoField;
            }
            set {
                this.idTransacaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdTransacaoSpecified {
            get {
                return this.idTransacaoFieldSpecified;
            }
            set {
                this.idTransacaoFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class PagamentoAvulsoCartaoResponse {
        
        private ErroResponse erroField;
        
        private int idTransacaoCartaoField;
        
        private bool idTransacaoCartaoFieldSpecified;
        
        private System.DateTime dataHoraProcessamentoField;
        
        private bool dataHoraProcessamentoFieldSpecified;
        
        private bool processamentoOfflineField;
        
        private bool processamentoOfflineFieldSpecified;
        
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
        public int IdTransacaoCartao {
            get {
                return this.idTransacaoCartaoField;
            }
            set {
                this.idTransacaoCartaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdTransacaoCartaoSpecified {
            get {
                return this.idTransacaoCartaoFieldSpecified;
            }
            set {
                this.idTransacaoCartaoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime DataHoraProcessamento {
            get {
                return this.dataHoraProcessamentoField;
            }
            set {
                this.dataHoraProcessamentoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DataHoraProcessamentoSpecified {
            get {
                return this.dataHoraProcessamentoFieldSpecified;
            }
            set {
                this.dataHoraProcessamentoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool ProcessamentoOffline {
            get {
                return this.processamentoOfflineField;
            }
            set {
                this.processamentoOfflineField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProcessamentoOfflineSpecified {
            get {
                return this.processamentoOfflineFieldSpecified;
            }
            set {
                this.processamentoOfflineFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class PagamentoAvulsoCartaoRequest {
        
        private string numeroCartaoField;
        
        private decimal valorField;
        
        private bool valorFieldSpecified;
        
        private string comentarioField;
        
        private System.Nullable<int> idCentroDeCustoField;
        
        private bool idCentroDeCustoFieldSpecified;
        
        private System.Nullable<long> nSUField;
        
        private bool nSUFieldSpecified;
        
        private string idIntegradorField;
        
        private string itemFinanceiroField;
        
        private System.Nullable<bool> processarManualmenteField;
        
        private bool processarManualmenteFieldSpecified;
        
        private string numeroDocumentoEmbarqueField;
        
        private string placaField;
        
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
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Comentario {
            get {
                return this.comentarioField;
            }
            set {
                this.comentarioField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> IdCentroDeCusto {
            get {
                return this.idCentroDeCustoField;
            }
            set {
                this.idCentroDeCustoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdCentroDeCustoSpecified {
            get {
                return this.idCentroDeCustoFieldSpecified;
            }
            set {
                this.idCentroDeCustoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<long> NSU {
            get {
                return this.nSUField;
            }
            set {
                this.nSUField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NSUSpecified {
            get {
                return this.nSUFieldSpecified;
            }
            set {
                this.nSUFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string IdIntegrador {
            get {
                return this.idIntegradorField;
            }
            set {
                this.idIntegradorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ItemFinanceiro {
            get {
                return this.itemFinanceiroField;
            }
            set {
                this.itemFinanceiroField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> ProcessarManualmente {
            get {
                return this.processarManualmenteField;
            }
            set {
                this.processarManualmenteField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProcessarManualmenteSpecified {
            get {
                return this.processarManualmenteFieldSpecified;
            }
            set {
                this.processarManualmenteFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string NumeroDocumentoEmbarque {
            get {
                return this.numeroDocumentoEmbarqueField;
            }
            set {
                this.numeroDocumentoEmbarqueField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Placa {
            get {
                return this.placaField;
            }
            set {
                this.placaField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class BuscaTransportadorRequest {
        
        private int quantidadeItensPorPaginaField;
        
        private bool quantidadeItensPorPaginaFieldSpecified;
        
        private int numeroPaginaField;
        
        private bool numeroPaginaFieldSpecified;
        
        private string cPFCNPJField;
        
        /// <remarks/>
        public int QuantidadeItensPorPagina {
            get {
                return this.quantidadeItensPorPaginaField;
            }
            set {
                this.quantidadeItensPorPaginaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool QuantidadeItensPorPaginaSpecified {
            get {
                return this.quantidadeItensPorPaginaFieldSpecified;
            }
            set {
                this.quantidadeItensPorPaginaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int NumeroPagina {
            get {
                return this.numeroPaginaField;
            }
            set {
                this.numeroPaginaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumeroPaginaSpecified {
            get {
                return this.numeroPaginaFieldSpecified;
            }
            set {
                this.numeroPaginaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CPFCNPJ {
            get {
                return this.cPFCNPJField;
            }
            set {
                this.cPFCNPJField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class TransportadorResponse {
        
        private ErroResponse erroField;
        
        private string cPFCNPJField;
        
        private System.Nullable<System.DateTime> dataAtualizacaoField;
        
        private bool dataAtualizacaoFieldSpecified;
        
        private System.DateTime dataRegistroField;
        
        private bool dataRegistroFieldSpecified;
        
        private int idClienteField;
        
        private bool idClienteFieldSpecified;
        
        private int idDmTipoPessoaField;
        
        private bool idDmTipoPessoaFieldSpecified;
        
        private int idDmTipoTransportadorField;
        
        private bool idDmTipoTransportadorFieldSpecified;
        
        private string nomeRazaoSocialField;
        
        private string rNTRCField;
        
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
        public string CPFCNPJ {
            get {
                return this.cPFCNPJField;
            }
            set {
                this.cPFCNPJField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> DataAtualizacao {
            get {
                return this.dataAtualizacaoField;
            }
            set {
                this.dataAtualizacaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DataAtualizacaoSpecified {
            get {
                return this.dataAtualizacaoFieldSpecified;
            }
            set {
                this.dataAtualizacaoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime DataRegistro {
            get {
                return this.dataRegistroField;
            }
            set {
                this.dataRegistroField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DataRegistroSpecified {
            get {
                return this.dataRegistroFieldSpecified;
            }
            set {
                this.dataRegistroFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int IdCliente {
            get {
                return this.idClienteField;
            }
            set {
                this.idClienteField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdClienteSpecified {
            get {
                return this.idClienteFieldSpecified;
            }
            set {
                this.idClienteFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int IdDmTipoPessoa {
            get {
                return this.idDmTipoPessoaField;
            }
            set {
                this.idDmTipoPessoaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdDmTipoPessoaSpecified {
            get {
                return this.idDmTipoPessoaFieldSpecified;
            }
            set {
                this.idDmTipoPessoaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int IdDmTipoTransportador {
            get {
                return this.idDmTipoTransportadorField;
            }
            set {
                this.idDmTipoTransportadorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdDmTipoTransportadorSpecified {
            get {
                return this.idDmTipoTransportadorFieldSpecified;
            }
            set {
                this.idDmTipoTransportadorFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string NomeRazaoSocial {
            get {
                return this.nomeRazaoSocialField;
            }
            set {
                this.nomeRazaoSocialField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RNTRC {
            get {
                return this.rNTRCField;
            }
            set {
                this.rNTRCField = value;
            }
        }
    }
}
