namespace Repositorio.Services.WS.Target {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public class CadastroRoteiroCustomizadoResponse {
        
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

        private decimal? custoTotalRotaField;

        private bool custoTotalRotaFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ErroResponse Erro {
            get {
                return this.erroField;
            }
            set {
                this.erroField = value;
            }
        }
        
        public int IdRoteiro {
            get {
                return this.idRoteiroField;
            }
            set {
                this.idRoteiroField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdRoteiroSpecified {
            get {
                return this.idRoteiroFieldSpecified;
            }
            set {
                this.idRoteiroFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string NomeRoteiro {
            get {
                return this.nomeRoteiroField;
            }
            set {
                this.nomeRoteiroField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Origem {
            get {
                return this.origemField;
            }
            set {
                this.origemField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Destino {
            get {
                return this.destinoField;
            }
            set {
                this.destinoField = value;
            }
        }
        
        public decimal Distancia {
            get {
                return this.distanciaField;
            }
            set {
                this.distanciaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DistanciaSpecified {
            get {
                return this.distanciaFieldSpecified;
            }
            set {
                this.distanciaFieldSpecified = value;
            }
        }
        
        public decimal CustoPedagioTotal {
            get {
                return this.custoPedagioTotalField;
            }
            set {
                this.custoPedagioTotalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CustoPedagioTotalSpecified {
            get {
                return this.custoPedagioTotalFieldSpecified;
            }
            set {
                this.custoPedagioTotalFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public decimal? CustoTotalRota {
            get {
                return this.custoTotalRotaField;
            }
            set {
                this.custoTotalRotaField = value;
            }
        }
        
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public class CadastroRoteiroCustomizadoRequest {
        
        private string nomeRoteiroField;
        
        private int categoriaVeiculoField;
        
        private bool categoriaVeiculoFieldSpecified;
        
        private int codigoIBGEMunicipioOrigemField;
        
        private bool codigoIBGEMunicipioOrigemFieldSpecified;
        
        private int[] idsPracasField;
        
        private int codigoIBGEMunicipioDestinoField;
        
        private bool codigoIBGEMunicipioDestinoFieldSpecified;
        
        private bool? rotaOtimizadaField;
        
        private bool rotaOtimizadaFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string NomeRoteiro {
            get {
                return this.nomeRoteiroField;
            }
            set {
                this.nomeRoteiroField = value;
            }
        }
        
        public int CategoriaVeiculo {
            get {
                return this.categoriaVeiculoField;
            }
            set {
                this.categoriaVeiculoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CategoriaVeiculoSpecified {
            get {
                return this.categoriaVeiculoFieldSpecified;
            }
            set {
                this.categoriaVeiculoFieldSpecified = value;
            }
        }
        
        public int CodigoIBGEMunicipioOrigem {
            get {
                return this.codigoIBGEMunicipioOrigemField;
            }
            set {
                this.codigoIBGEMunicipioOrigemField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CodigoIBGEMunicipioOrigemSpecified {
            get {
                return this.codigoIBGEMunicipioOrigemFieldSpecified;
            }
            set {
                this.codigoIBGEMunicipioOrigemFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("int", Namespace="http://schemas.microsoft.com/2003/10/Serialization/Arrays", IsNullable=false)]
        public int[] IdsPracas {
            get {
                return this.idsPracasField;
            }
            set {
                this.idsPracasField = value;
            }
        }
        
        public int CodigoIBGEMunicipioDestino {
            get {
                return this.codigoIBGEMunicipioDestinoField;
            }
            set {
                this.codigoIBGEMunicipioDestinoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CodigoIBGEMunicipioDestinoSpecified {
            get {
                return this.codigoIBGEMunicipioDestinoFieldSpecified;
            }
            set {
                this.codigoIBGEMunicipioDestinoFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public bool? RotaOtimizada {
            get {
                return this.rotaOtimizadaField;
            }
            set {
                this.rotaOtimizadaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RotaOtimizadaSpecified {
            get {
                return this.rotaOtimizadaFieldSpecified;
            }
            set {
                this.rotaOtimizadaFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public class ConsultaSituacaoTransportadorAnttResponse {
        
        private ErroResponse erroField;
        
        private string cPFCNPJTransportadorField;
        
        private System.DateTime dataValidadeRNTRCField;
        
        private bool dataValidadeRNTRCFieldSpecified;
        
        private bool equiparadoTACField;
        
        private bool equiparadoTACFieldSpecified;
        
        private string nomeRazaoSocialTransportadorField;
        
        private bool rNTRCAtivoField;
        
        private bool rNTRCAtivoFieldSpecified;
        
        private string rNTRCTransportadorField;
        
        private TipoTransportador tipoTransportadorField;
        
        private bool tipoTransportadorFieldSpecified;
        
        private string mensagemRetornoField;
        
        private bool dispensadoPelaANTTField;
        
        private bool dispensadoPelaANTTFieldSpecified;
        
        private string placaInformadaConsultaField;
        
        private bool? placaHabilitadaTransportadorANTTField;
        
        private bool placaHabilitadaTransportadorANTTFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ErroResponse Erro {
            get {
                return this.erroField;
            }
            set {
                this.erroField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CPFCNPJTransportador {
            get {
                return this.cPFCNPJTransportadorField;
            }
            set {
                this.cPFCNPJTransportadorField = value;
            }
        }
        
        public System.DateTime DataValidadeRNTRC {
            get {
                return this.dataValidadeRNTRCField;
            }
            set {
                this.dataValidadeRNTRCField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DataValidadeRNTRCSpecified {
            get {
                return this.dataValidadeRNTRCFieldSpecified;
            }
            set {
                this.dataValidadeRNTRCFieldSpecified = value;
            }
        }
        
        public bool EquiparadoTAC {
            get {
                return this.equiparadoTACField;
            }
            set {
                this.equiparadoTACField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EquiparadoTACSpecified {
            get {
                return this.equiparadoTACFieldSpecified;
            }
            set {
                this.equiparadoTACFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string NomeRazaoSocialTransportador {
            get {
                return this.nomeRazaoSocialTransportadorField;
            }
            set {
                this.nomeRazaoSocialTransportadorField = value;
            }
        }
        
        public bool RNTRCAtivo {
            get {
                return this.rNTRCAtivoField;
            }
            set {
                this.rNTRCAtivoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RNTRCAtivoSpecified {
            get {
                return this.rNTRCAtivoFieldSpecified;
            }
            set {
                this.rNTRCAtivoFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RNTRCTransportador {
            get {
                return this.rNTRCTransportadorField;
            }
            set {
                this.rNTRCTransportadorField = value;
            }
        }
        
        public TipoTransportador TipoTransportador {
            get {
                return this.tipoTransportadorField;
            }
            set {
                this.tipoTransportadorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TipoTransportadorSpecified {
            get {
                return this.tipoTransportadorFieldSpecified;
            }
            set {
                this.tipoTransportadorFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string MensagemRetorno {
            get {
                return this.mensagemRetornoField;
            }
            set {
                this.mensagemRetornoField = value;
            }
        }
        
        public bool DispensadoPelaANTT {
            get {
                return this.dispensadoPelaANTTField;
            }
            set {
                this.dispensadoPelaANTTField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DispensadoPelaANTTSpecified {
            get {
                return this.dispensadoPelaANTTFieldSpecified;
            }
            set {
                this.dispensadoPelaANTTFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string PlacaInformadaConsulta {
            get {
                return this.placaInformadaConsultaField;
            }
            set {
                this.placaInformadaConsultaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public bool? PlacaHabilitadaTransportadorANTT {
            get {
                return this.placaHabilitadaTransportadorANTTField;
            }
            set {
                this.placaHabilitadaTransportadorANTTField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PlacaHabilitadaTransportadorANTTSpecified {
            get {
                return this.placaHabilitadaTransportadorANTTFieldSpecified;
            }
            set {
                this.placaHabilitadaTransportadorANTTFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public class ConsultaSituacaoTransportadorAnttRequest {
        
        private string cPFCNPJField;
        
        private string rNTRCField;
        
        private string placaField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CPFCNPJ {
            get {
                return this.cPFCNPJField;
            }
            set {
                this.cPFCNPJField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RNTRC {
            get {
                return this.rNTRCField;
            }
            set {
                this.rNTRCField = value;
            }
        }
        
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public class TrocaPlacaCompraValePedagioTAGResponse {
        
        private ErroResponse erroField;
        
        private string mensagemField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ErroResponse Erro {
            get {
                return this.erroField;
            }
            set {
                this.erroField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Mensagem {
            get {
                return this.mensagemField;
            }
            set {
                this.mensagemField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public class TrocaPlacaCompraValePedagioTAGRequest {
        
        private int idCompraValePedagioViaFacilField;
        
        private bool idCompraValePedagioViaFacilFieldSpecified;
        
        private string novaPlacaField;
        
        public int IdCompraValePedagioViaFacil {
            get {
                return this.idCompraValePedagioViaFacilField;
            }
            set {
                this.idCompraValePedagioViaFacilField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdCompraValePedagioViaFacilSpecified {
            get {
                return this.idCompraValePedagioViaFacilFieldSpecified;
            }
            set {
                this.idCompraValePedagioViaFacilFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string NovaPlaca {
            get {
                return this.novaPlacaField;
            }
            set {
                this.novaPlacaField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public class ConsultaTaxasCalculadasResponse {
        
        private ErroResponse erroField;
        
        private int idTaxaCalculadaField;
        
        private bool idTaxaCalculadaFieldSpecified;
        
        private string tipoTransacaoFinanceiraField;
        
        private bool avulsoField;
        
        private bool avulsoFieldSpecified;
        
        private int idEntidadeTransacaoFinanceiraField;
        
        private bool idEntidadeTransacaoFinanceiraFieldSpecified;
        
        private int? idOperacaoTransporteRelacionadaField;
        
        private bool idOperacaoTransporteRelacionadaFieldSpecified;
        
        private decimal valorTransacaoField;
        
        private bool valorTransacaoFieldSpecified;
        
        private decimal valorTaxaField;
        
        private bool valorTaxaFieldSpecified;
        
        private System.DateTime dataCalculoTaxaField;
        
        private bool dataCalculoTaxaFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ErroResponse Erro {
            get {
                return this.erroField;
            }
            set {
                this.erroField = value;
            }
        }
        
        public int IdTaxaCalculada {
            get {
                return this.idTaxaCalculadaField;
            }
            set {
                this.idTaxaCalculadaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdTaxaCalculadaSpecified {
            get {
                return this.idTaxaCalculadaFieldSpecified;
            }
            set {
                this.idTaxaCalculadaFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string TipoTransacaoFinanceira {
            get {
                return this.tipoTransacaoFinanceiraField;
            }
            set {
                this.tipoTransacaoFinanceiraField = value;
            }
        }
        
        public bool Avulso {
            get {
                return this.avulsoField;
            }
            set {
                this.avulsoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AvulsoSpecified {
            get {
                return this.avulsoFieldSpecified;
            }
            set {
                this.avulsoFieldSpecified = value;
            }
        }
        
        public int IdEntidadeTransacaoFinanceira {
            get {
                return this.idEntidadeTransacaoFinanceiraField;
            }
            set {
                this.idEntidadeTransacaoFinanceiraField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdEntidadeTransacaoFinanceiraSpecified {
            get {
                return this.idEntidadeTransacaoFinanceiraFieldSpecified;
            }
            set {
                this.idEntidadeTransacaoFinanceiraFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public int? IdOperacaoTransporteRelacionada {
            get {
                return this.idOperacaoTransporteRelacionadaField;
            }
            set {
                this.idOperacaoTransporteRelacionadaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdOperacaoTransporteRelacionadaSpecified {
            get {
                return this.idOperacaoTransporteRelacionadaFieldSpecified;
            }
            set {
                this.idOperacaoTransporteRelacionadaFieldSpecified = value;
            }
        }
        
        public decimal ValorTransacao {
            get {
                return this.valorTransacaoField;
            }
            set {
                this.valorTransacaoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorTransacaoSpecified {
            get {
                return this.valorTransacaoFieldSpecified;
            }
            set {
                this.valorTransacaoFieldSpecified = value;
            }
        }
        
        public decimal ValorTaxa {
            get {
                return this.valorTaxaField;
            }
            set {
                this.valorTaxaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorTaxaSpecified {
            get {
                return this.valorTaxaFieldSpecified;
            }
            set {
                this.valorTaxaFieldSpecified = value;
            }
        }
        
        public System.DateTime DataCalculoTaxa {
            get {
                return this.dataCalculoTaxaField;
            }
            set {
                this.dataCalculoTaxaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DataCalculoTaxaSpecified {
            get {
                return this.dataCalculoTaxaFieldSpecified;
            }
            set {
                this.dataCalculoTaxaFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public class ResultadoPaginadoConsultaTaxasCalculadasResponse {
        
        private ErroResponse erroField;
        
        private ConsultaTaxasCalculadasResponse[] itensField;
        
        private int numeroPaginaField;
        
        private bool numeroPaginaFieldSpecified;
        
        private int quantidadeItensPorPaginaField;
        
        private bool quantidadeItensPorPaginaFieldSpecified;
        
        private int quantidadeTotalItensField;
        
        private bool quantidadeTotalItensFieldSpecified;
        
        private int quantidadeTotalPaginasField;
        
        private bool quantidadeTotalPaginasFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ErroResponse Erro {
            get {
                return this.erroField;
            }
            set {
                this.erroField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public ConsultaTaxasCalculadasResponse[] Itens {
            get {
                return this.itensField;
            }
            set {
                this.itensField = value;
            }
        }
        
        public int NumeroPagina {
            get {
                return this.numeroPaginaField;
            }
            set {
                this.numeroPaginaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumeroPaginaSpecified {
            get {
                return this.numeroPaginaFieldSpecified;
            }
            set {
                this.numeroPaginaFieldSpecified = value;
            }
        }
        
        public int QuantidadeItensPorPagina {
            get {
                return this.quantidadeItensPorPaginaField;
            }
            set {
                this.quantidadeItensPorPaginaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool QuantidadeItensPorPaginaSpecified {
            get {
                return this.quantidadeItensPorPaginaFieldSpecified;
            }
            set {
                this.quantidadeItensPorPaginaFieldSpecified = value;
            }
        }
        
        public int QuantidadeTotalItens {
            get {
                return this.quantidadeTotalItensField;
            }
            set {
                this.quantidadeTotalItensField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool QuantidadeTotalItensSpecified {
            get {
                return this.quantidadeTotalItensFieldSpecified;
            }
            set {
                this.quantidadeTotalItensFieldSpecified = value;
            }
        }
        
        public int QuantidadeTotalPaginas {
            get {
                return this.quantidadeTotalPaginasField;
            }
            set {
                this.quantidadeTotalPaginasField = value;
            }
        }
        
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public class ConsultaTaxasCalculadasRequest {
        
        private int quantidadeItensPorPaginaField;
        
        private bool quantidadeItensPorPaginaFieldSpecified;
        
        private int numeroPaginaField;
        
        private bool numeroPaginaFieldSpecified;
        
        private int tipoTransacaoFinanceiraField;
        
        private bool tipoTransacaoFinanceiraFieldSpecified;
        
        private int? tipoBuscaUnitariaField;
        
        private bool tipoBuscaUnitariaFieldSpecified;
        
        private int? idEntidadeTransacaoFinanceiraField;
        
        private bool idEntidadeTransacaoFinanceiraFieldSpecified;
        
        private System.DateTime? dataInicioPeriodoField;
        
        private bool dataInicioPeriodoFieldSpecified;
        
        private System.DateTime? dataFimPeriodoField;
        
        private bool dataFimPeriodoFieldSpecified;
        
        private string idIntegradorField;
        
        private string documentoRelacionadoField;
        
        public int QuantidadeItensPorPagina {
            get {
                return this.quantidadeItensPorPaginaField;
            }
            set {
                this.quantidadeItensPorPaginaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool QuantidadeItensPorPaginaSpecified {
            get {
                return this.quantidadeItensPorPaginaFieldSpecified;
            }
            set {
                this.quantidadeItensPorPaginaFieldSpecified = value;
            }
        }
        
        public int NumeroPagina {
            get {
                return this.numeroPaginaField;
            }
            set {
                this.numeroPaginaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumeroPaginaSpecified {
            get {
                return this.numeroPaginaFieldSpecified;
            }
            set {
                this.numeroPaginaFieldSpecified = value;
            }
        }
        
        public int TipoTransacaoFinanceira {
            get {
                return this.tipoTransacaoFinanceiraField;
            }
            set {
                this.tipoTransacaoFinanceiraField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TipoTransacaoFinanceiraSpecified {
            get {
                return this.tipoTransacaoFinanceiraFieldSpecified;
            }
            set {
                this.tipoTransacaoFinanceiraFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public int? TipoBuscaUnitaria {
            get {
                return this.tipoBuscaUnitariaField;
            }
            set {
                this.tipoBuscaUnitariaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TipoBuscaUnitariaSpecified {
            get {
                return this.tipoBuscaUnitariaFieldSpecified;
            }
            set {
                this.tipoBuscaUnitariaFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public int? IdEntidadeTransacaoFinanceira {
            get {
                return this.idEntidadeTransacaoFinanceiraField;
            }
            set {
                this.idEntidadeTransacaoFinanceiraField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdEntidadeTransacaoFinanceiraSpecified {
            get {
                return this.idEntidadeTransacaoFinanceiraFieldSpecified;
            }
            set {
                this.idEntidadeTransacaoFinanceiraFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.DateTime? DataInicioPeriodo {
            get {
                return this.dataInicioPeriodoField;
            }
            set {
                this.dataInicioPeriodoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DataInicioPeriodoSpecified {
            get {
                return this.dataInicioPeriodoFieldSpecified;
            }
            set {
                this.dataInicioPeriodoFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.DateTime? DataFimPeriodo {
            get {
                return this.dataFimPeriodoField;
            }
            set {
                this.dataFimPeriodoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DataFimPeriodoSpecified {
            get {
                return this.dataFimPeriodoFieldSpecified;
            }
            set {
                this.dataFimPeriodoFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string IdIntegrador {
            get {
                return this.idIntegradorField;
            }
            set {
                this.idIntegradorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DocumentoRelacionado {
            get {
                return this.documentoRelacionadoField;
            }
            set {
                this.documentoRelacionadoField = value;
            }
        }
    }
}
