namespace Repositorio.Services.WS.Target {
    using System.Xml.Serialization;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class ConfirmacaoPedagioRequest {
        
        private int idCompraValePedagioViaFacilField;
        
        private bool idCompraValePedagioViaFacilFieldSpecified;
        
        /// <remarks/>
        public int IdCompraValePedagioViaFacil {
            get {
                return this.idCompraValePedagioViaFacilField;
            }
            set {
                this.idCompraValePedagioViaFacilField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdCompraValePedagioViaFacilSpecified {
            get {
                return this.idCompraValePedagioViaFacilFieldSpecified;
            }
            set {
                this.idCompraValePedagioViaFacilFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class AtualizaCompraValePedagioResponse {
        
        private ErroResponse erroField;
        
        private string mensagemField;
        
        private int idCompraValePedagioField;
        
        private bool idCompraValePedagioFieldSpecified;
        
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
        public int IdCompraValePedagio {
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
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class AtualizaCompraValePedagioRequest {
        
        private int idModoCompraValePedagioField;
        
        private bool idModoCompraValePedagioFieldSpecified;
        
        private System.Nullable<int> idRotaModeloField;
        
        private bool idRotaModeloFieldSpecified;
        
        private int codigoCategoriaVeiculoField;
        
        private bool codigoCategoriaVeiculoFieldSpecified;
        
        private System.Nullable<int> municipioOrigemCodigoIBGEField;
        
        private bool municipioOrigemCodigoIBGEFieldSpecified;
        
        private System.Nullable<int> municipioDestinoCodigoIBGEField;
        
        private bool municipioDestinoCodigoIBGEFieldSpecified;
        
        private string placaField;
        
        private string numeroCartaoField;
        
        private string motoristaNomeField;
        
        private string motoristaCPFField;
        
        private string motoristaRNTRCField;
        
        private string idIntegradorField;
        
        private System.Nullable<int> codigoCentroDeCustoField;
        
        private bool codigoCentroDeCustoFieldSpecified;
        
        private string numeroDocumentoEmbarqueField;
        
        private string itemFinanceiroField;
        
        private System.Nullable<System.DateTime> inicioVigenciaField;
        
        private bool inicioVigenciaFieldSpecified;
        
        private System.Nullable<System.DateTime> fimVigenciaField;
        
        private bool fimVigenciaFieldSpecified;
        
        private System.Nullable<decimal> valorPrevioCalculadoField;
        
        private bool valorPrevioCalculadoFieldSpecified;
        
        private System.Nullable<bool> compraSimplesField;
        
        private bool compraSimplesFieldSpecified;
        
        private int idCompraValePedagioField;
        
        private bool idCompraValePedagioFieldSpecified;
        
        private System.Nullable<int> idOperacaoTransporteField;
        
        private bool idOperacaoTransporteFieldSpecified;
        
        /// <remarks/>
        public int IdModoCompraValePedagio {
            get {
                return this.idModoCompraValePedagioField;
            }
            set {
                this.idModoCompraValePedagioField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdModoCompraValePedagioSpecified {
            get {
                return this.idModoCompraValePedagioFieldSpecified;
            }
            set {
                this.idModoCompraValePedagioFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> IdRotaModelo {
            get {
                return this.idRotaModeloField;
            }
            set {
                this.idRotaModeloField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdRotaModeloSpecified {
            get {
                return this.idRotaModeloFieldSpecified;
            }
            set {
                this.idRotaModeloFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int CodigoCategoriaVeiculo {
            get {
                return this.codigoCategoriaVeiculoField;
            }
            set {
                this.codigoCategoriaVeiculoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CodigoCategoriaVeiculoSpecified {
            get {
                return this.codigoCategoriaVeiculoFieldSpecified;
            }
            set {
                this.codigoCategoriaVeiculoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> MunicipioOrigemCodigoIBGE {
            get {
                return this.municipioOrigemCodigoIBGEField;
            }
            set {
                this.municipioOrigemCodigoIBGEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MunicipioOrigemCodigoIBGESpecified {
            get {
                return this.municipioOrigemCodigoIBGEFieldSpecified;
            }
            set {
                this.municipioOrigemCodigoIBGEFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> MunicipioDestinoCodigoIBGE {
            get {
                return this.municipioDestinoCodigoIBGEField;
            }
            set {
                this.municipioDestinoCodigoIBGEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MunicipioDestinoCodigoIBGESpecified {
            get {
                return this.municipioDestinoCodigoIBGEFieldSpecified;
            }
            set {
                this.municipioDestinoCodigoIBGEFieldSpecified = value;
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
        public string MotoristaNome {
            get {
                return this.motoristaNomeField;
            }
            set {
                this.motoristaNomeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string MotoristaCPF {
            get {
                return this.motoristaCPFField;
            }
            set {
                this.motoristaCPFField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string MotoristaRNTRC {
            get {
                return this.motoristaRNTRCField;
            }
            set {
                this.motoristaRNTRCField = value;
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
        public System.Nullable<int> CodigoCentroDeCusto {
            get {
                return this.codigoCentroDeCustoField;
            }
            set {
                this.codigoCentroDeCustoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CodigoCentroDeCustoSpecified {
            get {
                return this.codigoCentroDeCustoFieldSpecified;
            }
            set {
                this.codigoCentroDeCustoFieldSpecified = value;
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
        public System.Nullable<System.DateTime> InicioVigencia {
            get {
                return this.inicioVigenciaField;
            }
            set {
                this.inicioVigenciaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InicioVigenciaSpecified {
            get {
                return this.inicioVigenciaFieldSpecified;
            }
            set {
                this.inicioVigenciaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> FimVigencia {
            get {
                return this.fimVigenciaField;
            }
            set {
                this.fimVigenciaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FimVigenciaSpecified {
            get {
                return this.fimVigenciaFieldSpecified;
            }
            set {
                this.fimVigenciaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> ValorPrevioCalculado {
            get {
                return this.valorPrevioCalculadoField;
            }
            set {
                this.valorPrevioCalculadoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorPrevioCalculadoSpecified {
            get {
                return this.valorPrevioCalculadoFieldSpecified;
            }
            set {
                this.valorPrevioCalculadoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> CompraSimples {
            get {
                return this.compraSimplesField;
            }
            set {
                this.compraSimplesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CompraSimplesSpecified {
            get {
                return this.compraSimplesFieldSpecified;
            }
            set {
                this.compraSimplesFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int IdCompraValePedagio {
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
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> IdOperacaoTransporte {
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
    public partial class CompraValePedagioResponse {
        
        private ErroResponse erroField;
        
        private string mensagemField;
        
        private int idCompraValePedagioField;
        
        private bool idCompraValePedagioFieldSpecified;
        
        private decimal valorCompraField;
        
        private bool valorCompraFieldSpecified;
        
        private long codigoRegistroValePedagioField;
        
        private bool codigoRegistroValePedagioFieldSpecified;
        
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
        public int IdCompraValePedagio {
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
        public decimal ValorCompra {
            get {
                return this.valorCompraField;
            }
            set {
                this.valorCompraField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorCompraSpecified {
            get {
                return this.valorCompraFieldSpecified;
            }
            set {
                this.valorCompraFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public long CodigoRegistroValePedagio {
            get {
                return this.codigoRegistroValePedagioField;
            }
            set {
                this.codigoRegistroValePedagioField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CodigoRegistroValePedagioSpecified {
            get {
                return this.codigoRegistroValePedagioFieldSpecified;
            }
            set {
                this.codigoRegistroValePedagioFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class CompraValePedagioRequest {
        
        private int idModoCompraValePedagioField;
        
        private bool idModoCompraValePedagioFieldSpecified;
        
        private System.Nullable<int> idRotaModeloField;
        
        private bool idRotaModeloFieldSpecified;
        
        private int codigoCategoriaVeiculoField;
        
        private bool codigoCategoriaVeiculoFieldSpecified;
        
        private System.Nullable<int> municipioOrigemCodigoIBGEField;
        
        private bool municipioOrigemCodigoIBGEFieldSpecified;
        
        private System.Nullable<int> municipioDestinoCodigoIBGEField;
        
        private bool municipioDestinoCodigoIBGEFieldSpecified;
        
        private string placaField;
        
        private string numeroCartaoField;
        
        private string motoristaNomeField;
        
        private string motoristaCPFField;
        
        private string motoristaRNTRCField;
        
        private string idIntegradorField;
        
        private System.Nullable<int> codigoCentroDeCustoField;
        
        private bool codigoCentroDeCustoFieldSpecified;
        
        private string numeroDocumentoEmbarqueField;
        
        private string itemFinanceiroField;
        
        private System.Nullable<System.DateTime> inicioVigenciaField;
        
        private bool inicioVigenciaFieldSpecified;
        
        private System.Nullable<System.DateTime> fimVigenciaField;
        
        private bool fimVigenciaFieldSpecified;
        
        private System.Nullable<decimal> valorPrevioCalculadoField;
        
        private bool valorPrevioCalculadoFieldSpecified;
        
        private System.Nullable<bool> compraSimplesField;
        
        private bool compraSimplesFieldSpecified;
        
        private System.Nullable<int> idOperacaoTransporteField;
        
        private bool idOperacaoTransporteFieldSpecified;
        
        private DadosComplementaresCompraValePedagio dadosComplementaresField;
        
        private System.Nullable<bool> cargaDiferencialField;
        
        private bool cargaDiferencialFieldSpecified;
        
        /// <remarks/>
        public int IdModoCompraValePedagio {
            get {
                return this.idModoCompraValePedagioField;
            }
            set {
                this.idModoCompraValePedagioField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdModoCompraValePedagioSpecified {
            get {
                return this.idModoCompraValePedagioFieldSpecified;
            }
            set {
                this.idModoCompraValePedagioFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> IdRotaModelo {
            get {
                return this.idRotaModeloField;
            }
            set {
                this.idRotaModeloField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdRotaModeloSpecified {
            get {
                return this.idRotaModeloFieldSpecified;
            }
            set {
                this.idRotaModeloFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int CodigoCategoriaVeiculo {
            get {
                return this.codigoCategoriaVeiculoField;
            }
            set {
                this.codigoCategoriaVeiculoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CodigoCategoriaVeiculoSpecified {
            get {
                return this.codigoCategoriaVeiculoFieldSpecified;
            }
            set {
                this.codigoCategoriaVeiculoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> MunicipioOrigemCodigoIBGE {
            get {
                return this.municipioOrigemCodigoIBGEField;
            }
            set {
                this.municipioOrigemCodigoIBGEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MunicipioOrigemCodigoIBGESpecified {
            get {
                return this.municipioOrigemCodigoIBGEFieldSpecified;
            }
            set {
                this.municipioOrigemCodigoIBGEFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> MunicipioDestinoCodigoIBGE {
            get {
                return this.municipioDestinoCodigoIBGEField;
            }
            set {
                this.municipioDestinoCodigoIBGEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MunicipioDestinoCodigoIBGESpecified {
            get {
                return this.municipioDestinoCodigoIBGEFieldSpecified;
            }
            set {
                this.municipioDestinoCodigoIBGEFieldSpecified = value;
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
        public string MotoristaNome {
            get {
                return this.motoristaNomeField;
            }
            set {
                this.motoristaNomeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string MotoristaCPF {
            get {
                return this.motoristaCPFField;
            }
            set {
                this.motoristaCPFField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string MotoristaRNTRC {
            get {
                return this.motoristaRNTRCField;
            }
            set {
                this.motoristaRNTRCField = value;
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
        public System.Nullable<int> CodigoCentroDeCusto {
            get {
                return this.codigoCentroDeCustoField;
            }
            set {
                this.codigoCentroDeCustoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CodigoCentroDeCustoSpecified {
            get {
                return this.codigoCentroDeCustoFieldSpecified;
            }
            set {
                this.codigoCentroDeCustoFieldSpecified = value;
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
        public System.Nullable<System.DateTime> InicioVigencia {
            get {
                return this.inicioVigenciaField;
            }
            set {
                this.inicioVigenciaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InicioVigenciaSpecified {
            get {
                return this.inicioVigenciaFieldSpecified;
            }
            set {
                this.inicioVigenciaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> FimVigencia {
            get {
                return this.fimVigenciaField;
            }
            set {
                this.fimVigenciaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FimVigenciaSpecified {
            get {
                return this.fimVigenciaFieldSpecified;
            }
            set {
                this.fimVigenciaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> ValorPrevioCalculado {
            get {
                return this.valorPrevioCalculadoField;
            }
            set {
                this.valorPrevioCalculadoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorPrevioCalculadoSpecified {
            get {
                return this.valorPrevioCalculadoFieldSpecified;
            }
            set {
                this.valorPrevioCalculadoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> CompraSimples {
            get {
                return this.compraSimplesField;
            }
            set {
                this.compraSimplesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CompraSimplesSpecified {
            get {
                return this.compraSimplesFieldSpecified;
            }
            set {
                this.compraSimplesFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> IdOperacaoTransporte {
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
        public DadosComplementaresCompraValePedagio DadosComplementares {
            get {
                return this.dadosComplementaresField;
            }
            set {
                this.dadosComplementaresField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> CargaDiferencial {
            get {
                return this.cargaDiferencialField;
            }
            set {
                this.cargaDiferencialField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CargaDiferencialSpecified {
            get {
                return this.cargaDiferencialFieldSpecified;
            }
            set {
                this.cargaDiferencialFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class ItemBuscarCartoesResponse {
        
        private string numeroCartaoField;
        
        private bool vinculadoField;
        
        private bool vinculadoFieldSpecified;
        
        private string cnpjEmpresarialField;
        
        private string cpfPortadorField;
        
        private string nomePortadorField;
        
        private bool ativoField;
        
        private bool ativoFieldSpecified;
        
        private StatusCartao statusCartaoField;
        
        private bool statusCartaoFieldSpecified;
        
        private System.Nullable<System.DateTime> validadeField;
        
        private bool validadeFieldSpecified;
        
        private string descricaoProdutoCartaoField;
        
        private LiberacaoCarga liberacaoCargaField;
        
        private bool liberacaoCargaFieldSpecified;
        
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
        public string CnpjEmpresarial {
            get {
                return this.cnpjEmpresarialField;
            }
            set {
                this.cnpjEmpresarialField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CpfPortador {
            get {
                return this.cpfPortadorField;
            }
            set {
                this.cpfPortadorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string NomePortador {
            get {
                return this.nomePortadorField;
            }
            set {
                this.nomePortadorField = value;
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DescricaoProdutoCartao {
            get {
                return this.descricaoProdutoCartaoField;
            }
            set {
                this.descricaoProdutoCartaoField = value;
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
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class BuscarCartoesResponse {
        
        private ErroResponse erroField;
        
        private ItemBuscarCartoesResponse[] listaCartoesAtivosField;
        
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
        public ItemBuscarCartoesResponse[] ListaCartoesAtivos {
            get {
                return this.listaCartoesAtivosField;
            }
            set {
                this.listaCartoesAtivosField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class BuscaCartoesRequest {
        
        private string cPFCNPJField;
        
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class EncerramentoOperacaoTransporteResponse {
        
        private ErroResponse erroField;
        
        private int idEncerramentoOperacaoTransporteField;
        
        private bool idEncerramentoOperacaoTransporteFieldSpecified;
        
        private System.DateTime dataEncerramentoField;
        
        private bool dataEncerramentoFieldSpecified;
        
        private string protocoloEncerramentoField;
        
        private string tipoOperacaoField;
        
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
        public int IdEncerramentoOperacaoTransporte {
            get {
                return this.idEncerramentoOperacaoTransporteField;
            }
            set {
                this.idEncerramentoOperacaoTransporteField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdEncerramentoOperacaoTransporteSpecified {
            get {
                return this.idEncerramentoOperacaoTransporteFieldSpecified;
            }
            set {
                this.idEncerramentoOperacaoTransporteFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime DataEncerramento {
            get {
                return this.dataEncerramentoField;
            }
            set {
                this.dataEncerramentoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DataEncerramentoSpecified {
            get {
                return this.dataEncerramentoFieldSpecified;
            }
            set {
                this.dataEncerramentoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ProtocoloEncerramento {
            get {
                return this.protocoloEncerramentoField;
            }
            set {
                this.protocoloEncerramentoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string TipoOperacao {
            get {
                return this.tipoOperacaoField;
            }
            set {
                this.tipoOperacaoField = value;
            }
        }
    }
}
