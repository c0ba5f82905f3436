using Repositorio.Entidades;
using System;
using System.Web.Script.Serialization;
using System.Xml;
using System.Xml.Serialization;

namespace Repositorio.Services.WS.Target
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tmsfrete.v2.targetmp.com.br")]
    public class RetificacaoEncerramentoOperacaoTransporteRequest
    {

        private System.Nullable<decimal> pesoCargaField;

        private bool pesoCargaFieldSpecified;

        private RetificacaoValoresRequest valoresField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<decimal> PesoCarga
        {
            get
            {
                return this.pesoCargaField;
            }
            set
            {
                this.pesoCargaField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PesoCargaSpecified
        {
            get
            {
                return this.pesoCargaFieldSpecified;
            }
            set
            {
                this.pesoCargaFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public RetificacaoValoresRequest Valores
        {
            get
            {
                return this.valoresField;
            }
            set
            {
                this.valoresField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tmsfrete.v2.targetmp.com.br")]
    public class RetificacaoValoresRequest
    {

        private decimal valorFreteField;

        private bool valorFreteFieldSpecified;

        private decimal valorCombustivelField;

        private bool valorCombustivelFieldSpecified;

        private decimal valorPedagioField;

        private bool valorPedagioFieldSpecified;

        private decimal valorDespesasField;

        private bool valorDespesasFieldSpecified;

        private decimal valorImpostoSestSenatField;

        private bool valorImpostoSestSenatFieldSpecified;

        private decimal valorImpostoIRRFField;

        private bool valorImpostoIRRFFieldSpecified;

        private decimal valorImpostoINSSField;

        private bool valorImpostoINSSFieldSpecified;

        private decimal valorImpostoIcmsIssqnField;

        private bool valorImpostoIcmsIssqnFieldSpecified;

        private decimal valorDescontoAntecipadoField;

        private bool valorDescontoAntecipadoFieldSpecified;

        private decimal valorAjusteCombustivelField;

        private bool valorAjusteCombustivelFieldSpecified;

        private decimal valorAjusteServicosField;

        private bool valorAjusteServicosFieldSpecified;

        private decimal valorAjusteManutencaoField;

        private bool valorAjusteManutencaoFieldSpecified;

        private decimal valorAjusteOutrosField;

        private bool valorAjusteOutrosFieldSpecified;

        private System.Nullable<bool> deduzirImpostosField;

        private bool deduzirImpostosFieldSpecified;

        private decimal tarifasBancariasField;

        private bool tarifasBancariasFieldSpecified;

        private System.Nullable<int> quantidadeTarifasBancariasField;

        private bool quantidadeTarifasBancariasFieldSpecified;

        private OperacaoTransporteParcelaRequest[] parcelasField;

        private System.Nullable<decimal> valorImpostoISSField;

        private bool valorImpostoISSFieldSpecified;

        /// <remarks/>
        public decimal ValorFrete
        {
            get
            {
                return this.valorFreteField;
            }
            set
            {
                this.valorFreteField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorFreteSpecified
        {
            get
            {
                return this.valorFreteFieldSpecified;
            }
            set
            {
                this.valorFreteFieldSpecified = value;
            }
        }

        /// <remarks/>
        public decimal ValorCombustivel
        {
            get
            {
                return this.valorCombustivelField;
            }
            set
            {
                this.valorCombustivelField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorCombustivelSpecified
        {
            get
            {
                return this.valorCombustivelFieldSpecified;
            }
            set
            {
                this.valorCombustivelFieldSpecified = value;
            }
        }

        /// <remarks/>
        public decimal ValorPedagio
        {
            get
            {
                return this.valorPedagioField;
            }
            set
            {
                this.valorPedagioField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorPedagioSpecified
        {
            get
            {
                return this.valorPedagioFieldSpecified;
            }
            set
            {
                this.valorPedagioFieldSpecified = value;
            }
        }

        /// <remarks/>
        public decimal ValorDespesas
        {
            get
            {
                return this.valorDespesasField;
            }
            set
            {
                this.valorDespesasField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorDespesasSpecified
        {
            get
            {
                return this.valorDespesasFieldSpecified;
            }
            set
            {
                this.valorDespesasFieldSpecified = value;
            }
        }

        /// <remarks/>
        public decimal ValorImpostoSestSenat
        {
            get
            {
                return this.valorImpostoSestSenatField;
            }
            set
            {
                this.valorImpostoSestSenatField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorImpostoSestSenatSpecified
        {
            get
            {
                return this.valorImpostoSestSenatFieldSpecified;
            }
            set
            {
                this.valorImpostoSestSenatFieldSpecified = value;
            }
        }

        /// <remarks/>
        public decimal ValorImpostoIRRF
        {
            get
            {
                return this.valorImpostoIRRFField;
            }
            set
            {
                this.valorImpostoIRRFField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorImpostoIRRFSpecified
        {
            get
            {
                return this.valorImpostoIRRFFieldSpecified;
            }
            set
            {
                this.valorImpostoIRRFFieldSpecified = value;
            }
        }

        /// <remarks/>
        public decimal ValorImpostoINSS
        {
            get
            {
                return this.valorImpostoINSSField;
            }
            set
            {
                this.valorImpostoINSSField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorImpostoINSSSpecified
        {
            get
            {
                return this.valorImpostoINSSFieldSpecified;
            }
            set
            {
                this.valorImpostoINSSFieldSpecified = value;
            }
        }

        /// <remarks/>
        public decimal ValorImpostoIcmsIssqn
        {
            get
            {
                return this.valorImpostoIcmsIssqnField;
            }
            set
            {
                this.valorImpostoIcmsIssqnField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorImpostoIcmsIssqnSpecified
        {
            get
            {
                return this.valorImpostoIcmsIssqnFieldSpecified;
            }
            set
            {
                this.valorImpostoIcmsIssqnFieldSpecified = value;
            }
        }

        /// <remarks/>
        public decimal ValorDescontoAntecipado
        {
            get
            {
                return this.valorDescontoAntecipadoField;
            }
            set
            {
                this.valorDescontoAntecipadoField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorDescontoAntecipadoSpecified
        {
            get
            {
                return this.valorDescontoAntecipadoFieldSpecified;
            }
            set
            {
                this.valorDescontoAntecipadoFieldSpecified = value;
            }
        }

        /// <remarks/>
        public decimal ValorAjusteCombustivel
        {
            get
            {
                return this.valorAjusteCombustivelField;
            }
            set
            {
                this.valorAjusteCombustivelField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorAjusteCombustivelSpecified
        {
            get
            {
                return this.valorAjusteCombustivelFieldSpecified;
            }
            set
            {
                this.valorAjusteCombustivelFieldSpecified = value;
            }
        }

        /// <remarks/>
        public decimal ValorAjusteServicos
        {
            get
            {
                return this.valorAjusteServicosField;
            }
            set
            {
                this.valorAjusteServicosField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorAjusteServicosSpecified
        {
            get
            {
                return this.valorAjusteServicosFieldSpecified;
            }
            set
            {
                this.valorAjusteServicosFieldSpecified = value;
            }
        }

        /// <remarks/>
        public decimal ValorAjusteManutencao
        {
            get
            {
                return this.valorAjusteManutencaoField;
            }
            set
            {
                this.valorAjusteManutencaoField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorAjusteManutencaoSpecified
        {
            get
            {
                return this.valorAjusteManutencaoFieldSpecified;
            }
            set
            {
                this.valorAjusteManutencaoFieldSpecified = value;
            }
        }

        /// <remarks/>
        public decimal ValorAjusteOutros
        {
            get
            {
                return this.valorAjusteOutrosField;
            }
            set
            {
                this.valorAjusteOutrosField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorAjusteOutrosSpecified
        {
            get
            {
                return this.valorAjusteOutrosFieldSpecified;
            }
            set
            {
                this.valorAjusteOutrosFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<bool> DeduzirImpostos
        {
            get
            {
                return this.deduzirImpostosField;
            }
            set
            {
                this.deduzirImpostosField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DeduzirImpostosSpecified
        {
            get
            {
                return this.deduzirImpostosFieldSpecified;
            }
            set
            {
                this.deduzirImpostosFieldSpecified = value;
            }
        }

        /// <remarks/>
        public decimal TarifasBancarias
        {
            get
            {
                return this.tarifasBancariasField;
            }
            set
            {
                this.tarifasBancariasField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TarifasBancariasSpecified
        {
            get
            {
                return this.tarifasBancariasFieldSpecified;
            }
            set
            {
                this.tarifasBancariasFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<int> QuantidadeTarifasBancarias
        {
            get
            {
                return this.quantidadeTarifasBancariasField;
            }
            set
            {
                this.quantidadeTarifasBancariasField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool QuantidadeTarifasBancariasSpecified
        {
            get
            {
                return this.quantidadeTarifasBancariasFieldSpecified;
            }
            set
            {
                this.quantidadeTarifasBancariasFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable = true)]
        public OperacaoTransporteParcelaRequest[] Parcelas
        {
            get
            {
                return this.parcelasField;
            }
            set
            {
                this.parcelasField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<decimal> ValorImpostoISS
        {
            get
            {
                return this.valorImpostoISSField;
            }
            set
            {
                this.valorImpostoISSField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorImpostoISSSpecified
        {
            get
            {
                return this.valorImpostoISSFieldSpecified;
            }
            set
            {
                this.valorImpostoISSFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tmsfrete.v2.targetmp.com.br")]
    public class OperacaoTransporteParcelaRequest
    {

        private string descricaoParcelaField;

        private decimal valorField;

        private bool valorFieldSpecified;

        private int numeroParcelaField;

        private bool numeroParcelaFieldSpecified;

        private System.DateTime dataVencimentoField;

        private bool dataVencimentoFieldSpecified;

        private int tipoDaParcelaField;

        private bool tipoDaParcelaFieldSpecified;

        private int formaPagamentoField;

        private bool formaPagamentoFieldSpecified;

        private string cartaoPagamentoField;

        private string codigoBancoField;

        private string agenciaDepositoField;

        private string contaDepositoField;

        private string digitoContaDepositoField;

        private System.Nullable<bool> processarAutomaticamenteField;

        private bool processarAutomaticamenteFieldSpecified;

        private System.Nullable<int> idOperacaoTransporteParcelaField;

        private bool idOperacaoTransporteParcelaFieldSpecified;

        private bool flagContaPoupancaField;

        private bool flagContaPoupancaFieldSpecified;

        private string variacaoContaPoupancaField;

        private string itemFinanceiroParcelaField;

        private string observacaoField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string DescricaoParcela
        {
            get
            {
                return this.descricaoParcelaField;
            }
            set
            {
                this.descricaoParcelaField = value;
            }
        }

        /// <remarks/>
        public decimal Valor
        {
            get
            {
                return this.valorField;
            }
            set
            {
                this.valorField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorSpecified
        {
            get
            {
                return this.valorFieldSpecified;
            }
            set
            {
                this.valorFieldSpecified = value;
            }
        }

        /// <remarks/>
        public int NumeroParcela
        {
            get
            {
                return this.numeroParcelaField;
            }
            set
            {
                this.numeroParcelaField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumeroParcelaSpecified
        {
            get
            {
                return this.numeroParcelaFieldSpecified;
            }
            set
            {
                this.numeroParcelaFieldSpecified = value;
            }
        }

        /// <remarks/>
        public System.DateTime DataVencimento
        {
            get
            {
                return this.dataVencimentoField;
            }
            set
            {
                this.dataVencimentoField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DataVencimentoSpecified
        {
            get
            {
                return this.dataVencimentoFieldSpecified;
            }
            set
            {
                this.dataVencimentoFieldSpecified = value;
            }
        }

        /// <remarks/>
        public int TipoDaParcela
        {
            get
            {
                return this.tipoDaParcelaField;
            }
            set
            {
                this.tipoDaParcelaField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TipoDaParcelaSpecified
        {
            get
            {
                return this.tipoDaParcelaFieldSpecified;
            }
            set
            {
                this.tipoDaParcelaFieldSpecified = value;
            }
        }

        /// <remarks/>
        public int FormaPagamento
        {
            get
            {
                return this.formaPagamentoField;
            }
            set
            {
                this.formaPagamentoField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FormaPagamentoSpecified
        {
            get
            {
                return this.formaPagamentoFieldSpecified;
            }
            set
            {
                this.formaPagamentoFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string CartaoPagamento
        {
            get
            {
                return this.cartaoPagamentoField;
            }
            set
            {
                this.cartaoPagamentoField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string CodigoBanco
        {
            get
            {
                return this.codigoBancoField;
            }
            set
            {
                this.codigoBancoField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string AgenciaDeposito
        {
            get
            {
                return this.agenciaDepositoField;
            }
            set
            {
                this.agenciaDepositoField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string ContaDeposito
        {
            get
            {
                return this.contaDepositoField;
            }
            set
            {
                this.contaDepositoField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string DigitoContaDeposito
        {
            get
            {
                return this.digitoContaDepositoField;
            }
            set
            {
                this.digitoContaDepositoField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<bool> ProcessarAutomaticamente
        {
            get
            {
                return this.processarAutomaticamenteField;
            }
            set
            {
                this.processarAutomaticamenteField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProcessarAutomaticamenteSpecified
        {
            get
            {
                return this.processarAutomaticamenteFieldSpecified;
            }
            set
            {
                this.processarAutomaticamenteFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<int> IdOperacaoTransporteParcela
        {
            get
            {
                return this.idOperacaoTransporteParcelaField;
            }
            set
            {
                this.idOperacaoTransporteParcelaField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdOperacaoTransporteParcelaSpecified
        {
            get
            {
                return this.idOperacaoTransporteParcelaFieldSpecified;
            }
            set
            {
                this.idOperacaoTransporteParcelaFieldSpecified = value;
            }
        }

        /// <remarks/>
        public bool FlagContaPoupanca
        {
            get
            {
                return this.flagContaPoupancaField;
            }
            set
            {
                this.flagContaPoupancaField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FlagContaPoupancaSpecified
        {
            get
            {
                return this.flagContaPoupancaFieldSpecified;
            }
            set
            {
                this.flagContaPoupancaFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string VariacaoContaPoupanca
        {
            get
            {
                return this.variacaoContaPoupancaField;
            }
            set
            {
                this.variacaoContaPoupancaField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string ItemFinanceiroParcela
        {
            get
            {
                return this.itemFinanceiroParcelaField;
            }
            set
            {
                this.itemFinanceiroParcelaField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string Observacao
        {
            get
            {
                return this.observacaoField;
            }
            set
            {
                this.observacaoField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tmsfrete.v2.targetmp.com.br")]
    public class OperacaoTransporteViagemRequest
    {

        private int municipioOrigemCodigoIBGEField;

        private bool municipioOrigemCodigoIBGEFieldSpecified;

        private int municipioDestinoCodigoIBGEField;

        private bool municipioDestinoCodigoIBGEFieldSpecified;

        private string nCMField;

        private decimal pesoCargaField;

        private bool pesoCargaFieldSpecified;

        private int quantidadeViagensField;

        private bool quantidadeViagensFieldSpecified;

        /// <remarks/>
        public int MunicipioOrigemCodigoIBGE
        {
            get
            {
                return this.municipioOrigemCodigoIBGEField;
            }
            set
            {
                this.municipioOrigemCodigoIBGEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MunicipioOrigemCodigoIBGESpecified
        {
            get
            {
                return this.municipioOrigemCodigoIBGEFieldSpecified;
            }
            set
            {
                this.municipioOrigemCodigoIBGEFieldSpecified = value;
            }
        }

        /// <remarks/>
        public int MunicipioDestinoCodigoIBGE
        {
            get
            {
                return this.municipioDestinoCodigoIBGEField;
            }
            set
            {
                this.municipioDestinoCodigoIBGEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MunicipioDestinoCodigoIBGESpecified
        {
            get
            {
                return this.municipioDestinoCodigoIBGEFieldSpecified;
            }
            set
            {
                this.municipioDestinoCodigoIBGEFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string NCM
        {
            get
            {
                return this.nCMField;
            }
            set
            {
                this.nCMField = value;
            }
        }

        /// <remarks/>
        public decimal PesoCarga
        {
            get
            {
                return this.pesoCargaField;
            }
            set
            {
                this.pesoCargaField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PesoCargaSpecified
        {
            get
            {
                return this.pesoCargaFieldSpecified;
            }
            set
            {
                this.pesoCargaFieldSpecified = value;
            }
        }

        /// <remarks/>
        public int QuantidadeViagens
        {
            get
            {
                return this.quantidadeViagensField;
            }
            set
            {
                this.quantidadeViagensField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool QuantidadeViagensSpecified
        {
            get
            {
                return this.quantidadeViagensFieldSpecified;
            }
            set
            {
                this.quantidadeViagensFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tmsfrete.v2.targetmp.com.br")]
    public class EncerramentoOperacaoTransporteRequest
    {

        private int codigoOperacaoField;

        private bool codigoOperacaoFieldSpecified;

        private string observacaoAvariaContratanteField;

        private OperacaoTransporteViagemRequest[] viagensField;

        private RetificacaoEncerramentoOperacaoTransporteRequest retificacaoField;

        /// <remarks/>
        public int CodigoOperacao
        {
            get
            {
                return this.codigoOperacaoField;
            }
            set
            {
                this.codigoOperacaoField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CodigoOperacaoSpecified
        {
            get
            {
                return this.codigoOperacaoFieldSpecified;
            }
            set
            {
                this.codigoOperacaoFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string ObservacaoAvariaContratante
        {
            get
            {
                return this.observacaoAvariaContratanteField;
            }
            set
            {
                this.observacaoAvariaContratanteField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable = true)]
        public OperacaoTransporteViagemRequest[] Viagens
        {
            get
            {
                return this.viagensField;
            }
            set
            {
                this.viagensField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public RetificacaoEncerramentoOperacaoTransporteRequest Retificacao
        {
            get
            {
                return this.retificacaoField;
            }
            set
            {
                this.retificacaoField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tmsfrete.v2.targetmp.com.br")]
    public class DadosCompraValePedagioViaFacilPosCancelamento
    {

        private int idCompraValePedagioViaFacilField;

        private bool idCompraValePedagioViaFacilFieldSpecified;

        private decimal valorField;

        private bool valorFieldSpecified;

        private System.Nullable<int> idStatusCompraValePedagioViaFacilPosCancelamentoField;

        private bool idStatusCompraValePedagioViaFacilPosCancelamentoFieldSpecified;

        /// <remarks/>
        public int IdCompraValePedagioViaFacil
        {
            get
            {
                return this.idCompraValePedagioViaFacilField;
            }
            set
            {
                this.idCompraValePedagioViaFacilField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdCompraValePedagioViaFacilSpecified
        {
            get
            {
                return this.idCompraValePedagioViaFacilFieldSpecified;
            }
            set
            {
                this.idCompraValePedagioViaFacilFieldSpecified = value;
            }
        }

        /// <remarks/>
        public decimal Valor
        {
            get
            {
                return this.valorField;
            }
            set
            {
                this.valorField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorSpecified
        {
            get
            {
                return this.valorFieldSpecified;
            }
            set
            {
                this.valorFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<int> IdStatusCompraValePedagioViaFacilPosCancelamento
        {
            get
            {
                return this.idStatusCompraValePedagioViaFacilPosCancelamentoField;
            }
            set
            {
                this.idStatusCompraValePedagioViaFacilPosCancelamentoField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdStatusCompraValePedagioViaFacilPosCancelamentoSpecified
        {
            get
            {
                return this.idStatusCompraValePedagioViaFacilPosCancelamentoFieldSpecified;
            }
            set
            {
                this.idStatusCompraValePedagioViaFacilPosCancelamentoFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tmsfrete.v2.targetmp.com.br")]
    public class DadosCompraValePedagioPosCancelamento
    {

        private int idCompraValePedagioField;

        private bool idCompraValePedagioFieldSpecified;

        private decimal valorField;

        private bool valorFieldSpecified;

        private System.Nullable<int> idStatusCompraValePedagioPosCancelamentoField;

        private bool idStatusCompraValePedagioPosCancelamentoFieldSpecified;

        /// <remarks/>
        public int IdCompraValePedagio
        {
            get
            {
                return this.idCompraValePedagioField;
            }
            set
            {
                this.idCompraValePedagioField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdCompraValePedagioSpecified
        {
            get
            {
                return this.idCompraValePedagioFieldSpecified;
            }
            set
            {
                this.idCompraValePedagioFieldSpecified = value;
            }
        }

        /// <remarks/>
        public decimal Valor
        {
            get
            {
                return this.valorField;
            }
            set
            {
                this.valorField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorSpecified
        {
            get
            {
                return this.valorFieldSpecified;
            }
            set
            {
                this.valorFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<int> IdStatusCompraValePedagioPosCancelamento
        {
            get
            {
                return this.idStatusCompraValePedagioPosCancelamentoField;
            }
            set
            {
                this.idStatusCompraValePedagioPosCancelamentoField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdStatusCompraValePedagioPosCancelamentoSpecified
        {
            get
            {
                return this.idStatusCompraValePedagioPosCancelamentoFieldSpecified;
            }
            set
            {
                this.idStatusCompraValePedagioPosCancelamentoFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tmsfrete.v2.targetmp.com.br")]
    public class CancelamentoOperacaoResponse
    {

        private ErroResponse erroField;

        private int idCancelamentoOperacaoTransporteField;

        private bool idCancelamentoOperacaoTransporteFieldSpecified;

        private System.DateTime dataCancelamentoField;

        private bool dataCancelamentoFieldSpecified;

        private string protocoloCancelamentoField;

        private DadosCompraValePedagioPosCancelamento[] dadosCompraValePedagioRelacionadasField;

        private DadosCompraValePedagioViaFacilPosCancelamento[] dadosCompraValePedagioViaFacilRelacionadasField;

        private string mensagemCancelamentoViaFacilField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public ErroResponse Erro
        {
            get
            {
                return this.erroField;
            }
            set
            {
                this.erroField = value;
            }
        }

        /// <remarks/>
        public int IdCancelamentoOperacaoTransporte
        {
            get
            {
                return this.idCancelamentoOperacaoTransporteField;
            }
            set
            {
                this.idCancelamentoOperacaoTransporteField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdCancelamentoOperacaoTransporteSpecified
        {
            get
            {
                return this.idCancelamentoOperacaoTransporteFieldSpecified;
            }
            set
            {
                this.idCancelamentoOperacaoTransporteFieldSpecified = value;
            }
        }

        /// <remarks/>
        public System.DateTime DataCancelamento
        {
            get
            {
                return this.dataCancelamentoField;
            }
            set
            {
                this.dataCancelamentoField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DataCancelamentoSpecified
        {
            get
            {
                return this.dataCancelamentoFieldSpecified;
            }
            set
            {
                this.dataCancelamentoFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string ProtocoloCancelamento
        {
            get
            {
                return this.protocoloCancelamentoField;
            }
            set
            {
                this.protocoloCancelamentoField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable = true)]
        public DadosCompraValePedagioPosCancelamento[] DadosCompraValePedagioRelacionadas
        {
            get
            {
                return this.dadosCompraValePedagioRelacionadasField;
            }
            set
            {
                this.dadosCompraValePedagioRelacionadasField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable = true)]
        public DadosCompraValePedagioViaFacilPosCancelamento[] DadosCompraValePedagioViaFacilRelacionadas
        {
            get
            {
                return this.dadosCompraValePedagioViaFacilRelacionadasField;
            }
            set
            {
                this.dadosCompraValePedagioViaFacilRelacionadasField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string MensagemCancelamentoViaFacil
        {
            get
            {
                return this.mensagemCancelamentoViaFacilField;
            }
            set
            {
                this.mensagemCancelamentoViaFacilField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tmsfrete.v2.targetmp.com.br")]
    public class CancelamentoOperacaoRequest
    {

        private int idOperacaoField;

        private bool idOperacaoFieldSpecified;

        private string motivoCancelamentoField;

        /// <remarks/>
        public int IdOperacao
        {
            get
            {
                return this.idOperacaoField;
            }
            set
            {
                this.idOperacaoField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdOperacaoSpecified
        {
            get
            {
                return this.idOperacaoFieldSpecified;
            }
            set
            {
                this.idOperacaoFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string MotivoCancelamento
        {
            get
            {
                return this.motivoCancelamentoField;
            }
            set
            {
                this.motivoCancelamentoField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tmsfrete.v2.targetmp.com.br")]
    public class AssociacaoSubstituicaoCartaoResponse
    {

        private ErroResponse erroField;

        private string mensagemField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public ErroResponse Erro
        {
            get
            {
                return this.erroField;
            }
            set
            {
                this.erroField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string Mensagem
        {
            get
            {
                return this.mensagemField;
            }
            set
            {
                this.mensagemField = value;
            }
        }
    }
}
