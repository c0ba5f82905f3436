namespace Repositorio.Services.WS.Target {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Xml.Schema;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public class OperacaoTransporteParcelasResponse {
        
        private ErroResponse erroField;
        
        private int idOperacaoTransporteParcelaField;
        
        private bool idOperacaoTransporteParcelaFieldSpecified;
        
        private string cIOTCompletoField;
        
        private decimal valorField;
        
        private bool valorFieldSpecified;
        
        private System.DateTime dataVencimentoField;
        
        private bool dataVencimentoFieldSpecified;
        
        private System.Nullable<System.DateTime> dataPagamentoField;
        
        private bool dataPagamentoFieldSpecified;
        
        private int numeroParcelaField;
        
        private bool numeroParcelaFieldSpecified;
        
        private int quantidadeParcelasField;
        
        private bool quantidadeParcelasFieldSpecified;
        
        private System.DateTime dataHoraRegistroField;
        
        private bool dataHoraRegistroFieldSpecified;
        
        private string descricaoParcelaField;
        
        private bool canceladaField;
        
        private bool canceladaFieldSpecified;
        
        private int formaPagamentoField;
        
        private bool formaPagamentoFieldSpecified;
        
        private string cartaoPagamentoField;
        
        private string codigoBancoField;
        
        private string agenciaDepositoField;
        
        private string contaDepositoField;
        
        private string digitoContaDepositoField;
        
        private int statusParcelaField;
        
        private bool statusParcelaFieldSpecified;
        
        private int tipoParcelaOperacaoTransporteField;
        
        private bool tipoParcelaOperacaoTransporteFieldSpecified;
        
        private System.Nullable<bool> flagContaPoupancaField;
        
        private bool flagContaPoupancaFieldSpecified;
        
        private string variacaoContaPoupancaField;
        
        private string itemFinanceiroParcelaField;
        
        private string observacaoField;
        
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CIOTCompleto {
            get {
                return this.cIOTCompletoField;
            }
            set {
                this.cIOTCompletoField = value;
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
        public int QuantidadeParcelas {
            get {
                return this.quantidadeParcelasField;
            }
            set {
                this.quantidadeParcelasField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool QuantidadeParcelasSpecified {
            get {
                return this.quantidadeParcelasFieldSpecified;
            }
            set {
                this.quantidadeParcelasFieldSpecified = value;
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
        public int FormaPagamento {
            get {
                return this.formaPagamentoField;
            }
            set {
                this.formaPagamentoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FormaPagamentoSpecified {
            get {
                return this.formaPagamentoFieldSpecified;
            }
            set {
                this.formaPagamentoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CartaoPagamento {
            get {
                return this.cartaoPagamentoField;
            }
            set {
                this.cartaoPagamentoField = value;
            }
        }
        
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
        public int StatusParcela {
            get {
                return this.statusParcelaField;
            }
            set {
                this.statusParcelaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StatusParcelaSpecified {
            get {
                return this.statusParcelaFieldSpecified;
            }
            set {
                this.statusParcelaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int TipoParcelaOperacaoTransporte {
            get {
                return this.tipoParcelaOperacaoTransporteField;
            }
            set {
                this.tipoParcelaOperacaoTransporteField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TipoParcelaOperacaoTransporteSpecified {
            get {
                return this.tipoParcelaOperacaoTransporteFieldSpecified;
            }
            set {
                this.tipoParcelaOperacaoTransporteFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> FlagContaPoupanca {
            get {
                return this.flagContaPoupancaField;
            }
            set {
                this.flagContaPoupancaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FlagContaPoupancaSpecified {
            get {
                return this.flagContaPoupancaFieldSpecified;
            }
            set {
                this.flagContaPoupancaFieldSpecified = value;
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ItemFinanceiroParcela {
            get {
                return this.itemFinanceiroParcelaField;
            }
            set {
                this.itemFinanceiroParcelaField = value;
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
