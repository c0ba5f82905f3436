namespace Repositorio.Services.WS.Target {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class BuscaTransacoesFinanceirasResponse {

        private ErroResponse erroField;

        private int idEntidadeTransacaoFinanceiraField;

        private bool idEntidadeTransacaoFinanceiraFieldSpecified;

        private System.Nullable<int> idOperacaoTransporteRelacionadaField;

        private bool idOperacaoTransporteRelacionadaFieldSpecified;

        private string tipoTransacaoFinanceiraField;

        private decimal valorField;

        private bool valorFieldSpecified;

        private string situacaoField;

        private string modoPagamentoField;

        private string comentarioField;

        private System.Nullable<System.DateTime> dataRegistroField;

        private bool dataRegistroFieldSpecified;

        private System.Nullable<System.DateTime> dataPagamentoField;

        private bool dataPagamentoFieldSpecified;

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
        public int IdEntidadeTransacaoFinanceira {
            get {
                return this.idEntidadeTransacaoFinanceiraField;
            }
            set {
                this.idEntidadeTransacaoFinanceiraField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdEntidadeTransacaoFinanceiraSpecified {
            get {
                return this.idEntidadeTransacaoFinanceiraFieldSpecified;
            }
            set {
                this.idEntidadeTransacaoFinanceiraFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> IdOperacaoTransporteRelacionada {
            get {
                return this.idOperacaoTransporteRelacionadaField;
            }
            set {
                this.idOperacaoTransporteRelacionadaField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdOperacaoTransporteRelacionadaSpecified {
            get {
                return this.idOperacaoTransporteRelacionadaFieldSpecified;
            }
            set {
                this.idOperacaoTransporteRelacionadaFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string TipoTransacaoFinanceira {
            get {
                return this.tipoTransacaoFinanceiraField;
            }
            set {
                this.tipoTransacaoFinanceiraField = value;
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
        public string Situacao {
            get {
                return this.situacaoField;
            }
            set {
                this.situacaoField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ModoPagamento {
            get {
                return this.modoPagamentoField;
            }
            set {
                this.modoPagamentoField = value;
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
        public System.Nullable<System.DateTime> DataRegistro {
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
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class ResultadoPaginadoBuscaTransacoesFinanceirasResponse {

        private ErroResponse erroField;

        private BuscaTransacoesFinanceirasResponse[] itensField;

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
        public BuscaTransacoesFinanceirasResponse[] Itens {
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class BuscaTransacoesFinanceirasRequest {

        private int quantidadeItensPorPaginaField;

        private bool quantidadeItensPorPaginaFieldSpecified;

        private int numeroPaginaField;

        private bool numeroPaginaFieldSpecified;

        private System.Nullable<int> tipoBuscaUnitariaField;

        private bool tipoBuscaUnitariaFieldSpecified;

        private int tipoTransacaoFinanceiraField;

        private bool tipoTransacaoFinanceiraFieldSpecified;

        private System.Nullable<int> idEntidadeTransacaoFinanceiraField;

        private bool idEntidadeTransacaoFinanceiraFieldSpecified;

        private System.Nullable<System.DateTime> dataInicioPeriodoField;

        private bool dataInicioPeriodoFieldSpecified;

        private System.Nullable<System.DateTime> dataFimPeriodoField;

        private bool dataFimPeriodoFieldSpecified;

        private string idIntegradorField;

        private string documentoRelacionadoField;

        private System.Nullable<bool> pagoField;

        private bool pagoFieldSpecified;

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
        public System.Nullable<int> TipoBuscaUnitaria {
            get {
                return this.tipoBuscaUnitariaField;
            }
            set {
                this.tipoBuscaUnitariaField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TipoBuscaUnitariaSpecified {
            get {
                return this.tipoBuscaUnitariaFieldSpecified;
            }
            set {
                this.tipoBuscaUnitariaFieldSpecified = value;
            }
        }

        /// <remarks/>
        public int TipoTransacaoFinanceira {
            get {
                return this.tipoTransacaoFinanceiraField;
            }
            set {
                this.tipoTransacaoFinanceiraField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TipoTransacaoFinanceiraSpecified {
            get {
                return this.tipoTransacaoFinanceiraFieldSpecified;
            }
            set {
                this.tipoTransacaoFinanceiraFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> IdEntidadeTransacaoFinanceira {
            get {
                return this.idEntidadeTransacaoFinanceiraField;
            }
            set {
                this.idEntidadeTransacaoFinanceiraField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdEntidadeTransacaoFinanceiraSpecified {
            get {
                return this.idEntidadeTransacaoFinanceiraFieldSpecified;
            }
            set {
                this.idEntidadeTransacaoFinanceiraFieldSpecified = value;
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
        public string DocumentoRelacionado {
            get {
                return this.documentoRelacionadoField;
            }
            set {
                this.documentoRelacionadoField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> Pago {
            get {
                return this.pagoField;
            }
            set {
                this.pagoField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PagoSpecified {
            get {
                return this.pagoFieldSpecified;
            }
            set {
                this.pagoFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class CondutorResponse {

        private string tipoPessoaCartaoField;

        private string numeroCartaoField;

        private string cpfField;

        private string rntrcField;

        private string nomeField;

        private bool responsavelField;

        private bool responsavelFieldSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string TipoPessoaCartao {
            get {
                return this.tipoPessoaCartaoField;
            }
            set {
                this.tipoPessoaCartaoField = value;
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
        public string Nome {
            get {
                return this.nomeField;
            }
            set {
                this.nomeField = value;
            }
        }

        /// <remarks/>
        public bool Responsavel {
            get {
                return this.responsavelField;
            }
            set {
                this.responsavelField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ResponsavelSpecified {
            get {
                return this.responsavelFieldSpecified;
            }
            set {
                this.responsavelFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class DadosContaBancariaResponse {

        private string codigoBancoField;

        private string agenciaDepositoField;

        private string digitoAgenciaField;

        private string contaDepositoField;

        private string digitoContaDepositoField;

        private bool contaPoupancaField;

        private bool contaPoupancaFieldSpecified;

        private string variacaoContaPoupancaField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CodigoBanco {
            get {
                return this.codigoBancoField;
            }
            set {
                this.codigoBancoField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string AgenciaDeposito {
            get {
                return this.agenciaDepositoField;
            }
            set {
                this.agenciaDepositoField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DigitoAgencia {
            get {
                return this.digitoAgenciaField;
            }
            set {
                this.digitoAgenciaField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ContaDeposito {
            get {
                return this.contaDepositoField;
            }
            set {
                this.contaDepositoField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DigitoContaDeposito {
            get {
                return this.digitoContaDepositoField;
            }
            set {
                this.digitoContaDepositoField = value;
            }
        }

        /// <remarks/>
        public bool ContaPoupanca {
            get {
                return this.contaPoupancaField;
            }
            set {
                this.contaPoupancaField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ContaPoupancaSpecified {
            get {
                return this.contaPoupancaFieldSpecified;
            }
            set {
                this.contaPoupancaFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string VariacaoContaPoupanca {
            get {
                return this.variacaoContaPoupancaField;
            }
            set {
                this.variacaoContaPoupancaField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class BuscaInformacoesContratacaoResponse {

        private ErroResponse erroField;

        private string nomeContratadoField;

        private string razaoSocialContratadoField;

        private string cpfCnpjContratadoField;

        private DadosContaBancariaResponse dadosContaBancariaField;

        private CondutorResponse[] listaCondutorResponseField;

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
        public string NomeContratado {
            get {
                return this.nomeContratadoField;
            }
            set {
                this.nomeContratadoField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RazaoSocialContratado {
            get {
                return this.razaoSocialContratadoField;
            }
            set {
                this.razaoSocialContratadoField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CpfCnpjContratado {
            get {
                return this.cpfCnpjContratadoField;
            }
            set {
                this.cpfCnpjContratadoField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public DadosContaBancariaResponse DadosContaBancaria {
            get {
                return this.dadosContaBancariaField;
            }
            set {
                this.dadosContaBancariaField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public CondutorResponse[] ListaCondutorResponse {
            get {
                return this.listaCondutorResponseField;
            }
            set {
                this.listaCondutorResponseField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class BuscaInformacoesContratacaoRequest {

        private string cpfCnpjField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CpfCnpj {
            get {
                return this.cpfCnpjField;
            }
            set {
                this.cpfCnpjField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class EmissaoDocumentoResponse {

        private ErroResponse erroField;

        private byte[] documentoBinarioField;

        private int tipoField;

        private bool tipoFieldSpecified;

        private string urlDocumentoField;

        private System.Nullable<System.DateTime> dataHoraExpiracaoUrlField;

        private bool dataHoraExpiracaoUrlFieldSpecified;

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
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary", IsNullable=true)]
        public byte[] DocumentoBinario {
            get {
                return this.documentoBinarioField;
            }
            set {
                this.documentoBinarioField = value;
            }
        }

        /// <remarks/>
        public int Tipo {
            get {
                return this.tipoField;
            }
            set {
                this.tipoField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TipoSpecified {
            get {
                return this.tipoFieldSpecified;
            }
            set {
                this.tipoFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string UrlDocumento {
            get {
                return this.urlDocumentoField;
            }
            set {
                this.urlDocumentoField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> DataHoraExpiracaoUrl {
            get {
                return this.dataHoraExpiracaoUrlField;
            }
            set {
                this.dataHoraExpiracaoUrlField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DataHoraExpiracaoUrlSpecified {
            get {
                return this.dataHoraExpiracaoUrlFieldSpecified;
            }
            set {
                this.dataHoraExpiracaoUrlFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class EmissaoDocumentoRequest {

        private int tipoField;

        private bool tipoFieldSpecified;

        private int idEntidadeField;

        private bool idEntidadeFieldSpecified;

        /// <remarks/>
        public int Tipo {
            get {
                return this.tipoField;
            }
            set {
                this.tipoField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TipoSpecified {
            get {
                return this.tipoFieldSpecified;
            }
            set {
                this.tipoFieldSpecified = value;
            }
        }

        /// <remarks/>
        public int IdEntidade {
            get {
                return this.idEntidadeField;
            }
            set {
                this.idEntidadeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdEntidadeSpecified {
            get {
                return this.idEntidadeFieldSpecified;
            }
            set {
                this.idEntidadeFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class ResultadoPaginadoRoteiroResponse {

        private ErroResponse erroField;

        private RoteiroResponse[] itensField;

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
        public RoteiroResponse[] Itens {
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class RoteiroResponse {

        private ErroResponse erroField;

        private int idRoteiroField;

        private bool idRoteiroFieldSpecified;

        private string nomeRoteiroField;

        private string origemField;

        private string destinoField;

        private decimal distanciaField;

        private bool distanciaFieldSpecified;

        private decimal custoPedagioTotalField;

        private bool custoPedagioTotalFieldSpecified;

        private System.Nullable<decimal> custoTotalRotaField;

        private bool custoTotalRotaFieldSpecified;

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
        public int IdRoteiro {
            get {
                return this.idRoteiroField;
            }
            set {
                this.idRoteiroField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdRoteiroSpecified {
            get {
                return this.idRoteiroFieldSpecified;
            }
            set {
                this.idRoteiroFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string NomeRoteiro {
            get {
                return this.nomeRoteiroField;
            }
            set {
                this.nomeRoteiroField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Origem {
            get {
                return this.origemField;
            }
            set {
                this.origemField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Destino {
            get {
                return this.destinoField;
            }
            set {
                this.destinoField = value;
            }
        }

        /// <remarks/>
        public decimal Distancia {
            get {
                return this.distanciaField;
            }
            set {
                this.distanciaField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DistanciaSpecified {
            get {
                return this.distanciaFieldSpecified;
            }
            set {
                this.distanciaFieldSpecified = value;
            }
        }

        /// <remarks/>
        public decimal CustoPedagioTotal {
            get {
                return this.custoPedagioTotalField;
            }
            set {
                this.custoPedagioTotalField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CustoPedagioTotalSpecified {
            get {
                return this.custoPedagioTotalFieldSpecified;
            }
            set {
                this.custoPedagioTotalFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> CustoTotalRota {
            get {
                return this.custoTotalRotaField;
            }
            set {
                this.custoTotalRotaField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CustoTotalRotaSpecified {
            get {
                return this.custoTotalRotaFieldSpecified;
            }
            set {
                this.custoTotalRotaFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class BuscaRoteiroRequest {

        private int quantidadeItensPorPaginaField;

        private bool quantidadeItensPorPaginaFieldSpecified;

        private int numeroPaginaField;

        private bool numeroPaginaFieldSpecified;

        private System.Nullable<int> idRoteiroField;

        private bool idRoteiroFieldSpecified;

        private string nomeRoteiroField;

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
        public System.Nullable<int> IdRoteiro {
            get {
                return this.idRoteiroField;
            }
            set {
                this.idRoteiroField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdRoteiroSpecified {
            get {
                return this.idRoteiroFieldSpecified;
            }
            set {
                this.idRoteiroFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string NomeRoteiro {
            get {
                return this.nomeRoteiroField;
            }
            set {
                this.nomeRoteiroField = value;
            }
        }
    }
}
