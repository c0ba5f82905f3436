namespace Repositorio.Services.WS.Target {
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    using System.Diagnostics;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class RoteiroRequest {
        
        private string nomeRoteiroField;
        
        private int categoriaVeiculoField;
        
        private bool categoriaVeiculoFieldSpecified;
        
        private int codigoIBGEMunicipioOrigemField;
        
        private bool codigoIBGEMunicipioOrigemFieldSpecified;
        
        private int[] codigosIBGEMunicipioParadasField;
        
        private int codigoIBGEMunicipioDestinoField;
        
        private bool codigoIBGEMunicipioDestinoFieldSpecified;
        
        private System.Nullable<bool> rotaOtimizadaField;
        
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
        [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://schemas.microsoft.com/2003/10/Serialization/Arrays", IsNullable=false)]
        public int[] CodigosIBGEMunicipioParadas {
            get {
                return this.codigosIBGEMunicipioParadasField;
            }
            set {
                this.codigosIBGEMunicipioParadasField = value;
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
        public System.Nullable<bool> RotaOtimizada {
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
    public partial class ConsultaRotaMapLinkPedagiosResponse {
        
        private ErroResponse erroField;
        
        private int idPedagioField;
        
        private bool idPedagioFieldSpecified;
        
        private string formaPagamentoField;
        
        private decimal valorField;
        
        private bool valorFieldSpecified;
        
        private string nomeField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ErroResponse Erro {
            get {
                return this.erroField;
            }
            set {
                this.erroField = value;
            }
        }
        
        public int IdPedagio {
            get {
                return this.idPedagioField;
            }
            set {
                this.idPedagioField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdPedagioSpecified {
            get {
                return this.idPedagioFieldSpecified;
            }
            set {
                this.idPedagioFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FormaPagamento {
            get {
                return this.formaPagamentoField;
            }
            set {
                this.formaPagamentoField = value;
            }
        }
        
        public decimal Valor {
            get {
                return this.valorField;
            }
            set {
                this.valorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorSpecified {
            get {
                return this.valorFieldSpecified;
            }
            set {
                this.valorFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Nome {
            get {
                return this.nomeField;
            }
            set {
                this.nomeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class ConsultaRotaMapLinkParadaResponse {
        
        private ErroResponse erroField;
        
        private string descricaoField;
        
        private double pontoXField;
        
        private bool pontoXFieldSpecified;
        
        private double pontoYField;
        
        private bool pontoYFieldSpecified;
        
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
        public string Descricao {
            get {
                return this.descricaoField;
            }
            set {
                this.descricaoField = value;
            }
        }
        
        public double PontoX {
            get {
                return this.pontoXField;
            }
            set {
                this.pontoXField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PontoXSpecified {
            get {
                return this.pontoXFieldSpecified;
            }
            set {
                this.pontoXFieldSpecified = value;
            }
        }
        
        public double PontoY {
            get {
                return this.pontoYField;
            }
            set {
                this.pontoYField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PontoYSpecified {
            get {
                return this.pontoYFieldSpecified;
            }
            set {
                this.pontoYFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class ObtencaoCustoRotaResponse {
        
        private ErroResponse erroField;
        
        private ConsultaRotaMapLinkParadaResponse[] paradasField;
        
        private ConsultaRotaMapLinkPedagiosResponse[] pedagiosField;
        
        private bool otimizadaField;
        
        private bool otimizadaFieldSpecified;
        
        private int tipoField;
        
        private bool tipoFieldSpecified;
        
        private int categoriaVeiculoField;
        
        private bool categoriaVeiculoFieldSpecified;
        
        private decimal valorPedagioTotalField;
        
        private bool valorPedagioTotalFieldSpecified;
        
        private decimal valorPedagioTARGETField;
        
        private bool valorPedagioTARGETFieldSpecified;
        
        private decimal valorPedagioViaFacilField;
        
        private bool valorPedagioViaFacilFieldSpecified;
        
        private int idRotaClienteField;
        
        private bool idRotaClienteFieldSpecified;
        
        private string nomeRotaClienteField;
        
        private string descricaoCategoriaVeiculoField;
        
        private System.Nullable<int> idOrigemRotaField;
        
        private bool idOrigemRotaFieldSpecified;
        
        private string nomeOrigemRotaField;
        
        private System.Nullable<int> codigoIBGEOrigemRotaField;
        
        private bool codigoIBGEOrigemRotaFieldSpecified;
        
        private System.Nullable<int> idDestinoRotaField;
        
        private bool idDestinoRotaFieldSpecified;
        
        private string nomeDestinoRotaField;
        
        private System.Nullable<int> codigoIBGEDestinoRotaField;
        
        private bool codigoIBGEDestinoRotaFieldSpecified;
        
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
        public ConsultaRotaMapLinkParadaResponse[] Paradas {
            get {
                return this.paradasField;
            }
            set {
                this.paradasField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public ConsultaRotaMapLinkPedagiosResponse[] Pedagios {
            get {
                return this.pedagiosField;
            }
            set {
                this.pedagiosField = value;
            }
        }
        
        public bool Otimizada {
            get {
                return this.otimizadaField;
            }
            set {
                this.otimizadaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OtimizadaSpecified {
            get {
                return this.otimizadaFieldSpecified;
            }
            set {
                this.otimizadaFieldSpecified = value;
            }
        }
        
        public int Tipo {
            get {
                return this.tipoField;
            }
            set {
                this.tipoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TipoSpecified {
            get {
                return this.tipoFieldSpecified;
            }
            set {
                this.tipoFieldSpecified = value;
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
        
        public decimal ValorPedagioTotal {
            get {
                return this.valorPedagioTotalField;
            }
            set {
                this.valorPedagioTotalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorPedagioTotalSpecified {
            get {
                return this.valorPedagioTotalFieldSpecified;
            }
            set {
                this.valorPedagioTotalFieldSpecified = value;
            }
        }
        
        public decimal ValorPedagioTARGET {
            get {
                return this.valorPedagioTARGETField;
            }
            set {
                this.valorPedagioTARGETField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorPedagioTARGETSpecified {
            get {
                return this.valorPedagioTARGETFieldSpecified;
            }
            set {
                this.valorPedagioTARGETFieldSpecified = value;
            }
        }
        
        public decimal ValorPedagioViaFacil {
            get {
                return this.valorPedagioViaFacilField;
            }
            set {
                this.valorPedagioViaFacilField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorPedagioViaFacilSpecified {
            get {
                return this.valorPedagioViaFacilFieldSpecified;
            }
            set {
                this.valorPedagioViaFacilFieldSpecified = value;
            }
        }
        
        public int IdRotaCliente {
            get {
                return this.idRotaClienteField;
            }
            set {
                this.idRotaClienteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdRotaClienteSpecified {
            get {
                return this.idRotaClienteFieldSpecified;
            }
            set {
                this.idRotaClienteFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string NomeRotaCliente {
            get {
                return this.nomeRotaClienteField;
            }
            set {
                this.nomeRotaClienteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DescricaoCategoriaVeiculo {
            get {
                return this.descricaoCategoriaVeiculoField;
            }
            set {
                this.descricaoCategoriaVeiculoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> IdOrigemRota {
            get {
                return this.idOrigemRotaField;
            }
            set {
                this.idOrigemRotaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdOrigemRotaSpecified {
            get {
                return this.idOrigemRotaFieldSpecified;
            }
            set {
                this.idOrigemRotaFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string NomeOrigemRota {
            get {
                return this.nomeOrigemRotaField;
            }
            set {
                this.nomeOrigemRotaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> CodigoIBGEOrigemRota {
            get {
                return this.codigoIBGEOrigemRotaField;
            }
            set {
                this.codigoIBGEOrigemRotaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CodigoIBGEOrigemRotaSpecified {
            get {
                return this.codigoIBGEOrigemRotaFieldSpecified;
            }
            set {
                this.codigoIBGEOrigemRotaFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> IdDestinoRota {
            get {
                return this.idDestinoRotaField;
            }
            set {
                this.idDestinoRotaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdDestinoRotaSpecified {
            get {
                return this.idDestinoRotaFieldSpecified;
            }
            set {
                this.idDestinoRotaFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string NomeDestinoRota {
            get {
                return this.nomeDestinoRotaField;
            }
            set {
                this.nomeDestinoRotaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> CodigoIBGEDestinoRota {
            get {
                return this.codigoIBGEDestinoRotaField;
            }
            set {
                this.codigoIBGEDestinoRotaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CodigoIBGEDestinoRotaSpecified {
            get {
                return this.codigoIBGEDestinoRotaFieldSpecified;
            }
            set {
                this.codigoIBGEDestinoRotaFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class ObtencaoCustoRotaRequest {
        
        private int categoriaVeiculoField;
        
        private bool categoriaVeiculoFieldSpecified;
        
        private int idRotaModeloField;
        
        private bool idRotaModeloFieldSpecified;
        
        private int modoPagamentoRotaField;
        
        private bool modoPagamentoRotaFieldSpecified;
        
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
        
        public int IdRotaModelo {
            get {
                return this.idRotaModeloField;
            }
            set {
                this.idRotaModeloField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdRotaModeloSpecified {
            get {
                return this.idRotaModeloFieldSpecified;
            }
            set {
                this.idRotaModeloFieldSpecified = value;
            }
        }
        
        public int ModoPagamentoRota {
            get {
                return this.modoPagamentoRotaField;
            }
            set {
                this.modoPagamentoRotaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ModoPagamentoRotaSpecified {
            get {
                return this.modoPagamentoRotaFieldSpecified;
            }
            set {
                this.modoPagamentoRotaFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class RotaResponse {
        
        private ErroResponse erroField;
        
        private int idRotaClienteField;
        
        private bool idRotaClienteFieldSpecified;
        
        private string nomeRotaField;
        
        private System.DateTime dataHoraCadastroField;
        
        private bool dataHoraCadastroFieldSpecified;
        
        private System.Nullable<decimal> valorCombustivelField;
        
        private bool valorCombustivelFieldSpecified;
        
        private decimal distanciaPercorridaField;
        
        private bool distanciaPercorridaFieldSpecified;
        
        private double tempoViagemField;
        
        private bool tempoViagemFieldSpecified;
        
        private string origemField;
        
        private string destinoField;
        
        private System.DateTime dataHoraAtualizacaoField;
        
        private bool dataHoraAtualizacaoFieldSpecified;
        
        private bool ativoField;
        
        private bool ativoFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ErroResponse Erro {
            get {
                return this.erroField;
            }
            set {
                this.erroField = value;
            }
        }
        
        public int IdRotaCliente {
            get {
                return this.idRotaClienteField;
            }
            set {
                this.idRotaClienteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdRotaClienteSpecified {
            get {
                return this.idRotaClienteFieldSpecified;
            }
            set {
                this.idRotaClienteFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string NomeRota {
            get {
                return this.nomeRotaField;
            }
            set {
                this.nomeRotaField = value;
            }
        }
        
        public System.DateTime DataHoraCadastro {
            get {
                return this.dataHoraCadastroField;
            }
            set {
                this.dataHoraCadastroField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DataHoraCadastroSpecified {
            get {
                return this.dataHoraCadastroFieldSpecified;
            }
            set {
                this.dataHoraCadastroFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> ValorCombustivel {
            get {
                return this.valorCombustivelField;
            }
            set {
                this.valorCombustivelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorCombustivelSpecified {
            get {
                return this.valorCombustivelFieldSpecified;
            }
            set {
                this.valorCombustivelFieldSpecified = value;
            }
        }
        
        public decimal DistanciaPercorrida {
            get {
                return this.distanciaPercorridaField;
            }
            set {
                this.distanciaPercorridaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DistanciaPercorridaSpecified {
            get {
                return this.distanciaPercorridaFieldSpecified;
            }
            set {
                this.distanciaPercorridaFieldSpecified = value;
            }
        }

        public double TempoViagem
        {
            get
            {
                return this.tempoViagemField;
            }
            set
            {
                this.tempoViagemField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TempoViagemSpecified
        {
            get
            {
                return this.tempoViagemFieldSpecified;
            }
            set
            {
                this.tempoViagemFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Origem
        {
            get
            {
                return this.origemField;
            }
            set
            {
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
        
        public System.DateTime DataHoraAtualizacao {
            get {
                return this.dataHoraAtualizacaoField;
            }
            set {
                this.dataHoraAtualizacaoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DataHoraAtualizacaoSpecified {
            get {
                return this.dataHoraAtualizacaoFieldSpecified;
            }
            set {
                this.dataHoraAtualizacaoFieldSpecified = value;
            }
        }
        
        public bool Ativo {
            get {
                return this.ativoField;
            }
            set {
                this.ativoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AtivoSpecified {
            get {
                return this.ativoFieldSpecified;
            }
            set {
                this.ativoFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class ListarRotasClienteResponse {
        
        private ErroResponse erroField;
        
        private string mensagemField;
        
        private RotaResponse[] rotasField;
        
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
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public RotaResponse[] Rotas {
            get {
                return this.rotasField;
            }
            set {
                this.rotasField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class ResultadoPaginadoListarRotasClienteResponse {
        
        private ErroResponse erroField;
        
        private ListarRotasClienteResponse[] itensField;
        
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
        public ListarRotasClienteResponse[] Itens {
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
    public partial class ListarRotaClienteRequest {
        
        private System.Nullable<int> codigoIBGEOrigemField;
        
        private bool codigoIBGEOrigemFieldSpecified;
        
        private System.Nullable<int> codigoIBGEDestinoField;
        
        private bool codigoIBGEDestinoFieldSpecified;
        
        private System.Nullable<int> numeroPaginaField;
        
        private bool numeroPaginaFieldSpecified;
        
        private System.Nullable<int> quantidadeItensPorPaginaField;
        
        private bool quantidadeItensPorPaginaFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> CodigoIBGEOrigem {
            get {
                return this.codigoIBGEOrigemField;
            }
            set {
                this.codigoIBGEOrigemField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CodigoIBGEOrigemSpecified {
            get {
                return this.codigoIBGEOrigemFieldSpecified;
            }
            set {
                this.codigoIBGEOrigemFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> CodigoIBGEDestino {
            get {
                return this.codigoIBGEDestinoField;
            }
            set {
                this.codigoIBGEDestinoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CodigoIBGEDestinoSpecified {
            get {
                return this.codigoIBGEDestinoFieldSpecified;
            }
            set {
                this.codigoIBGEDestinoFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> NumeroPagina {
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
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> QuantidadeItensPorPagina {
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
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class CancelaCompraValePedagioResponse {
        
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
    public partial class CancelaCompraValePedagioRequest {
        
        private int idCompraValePedagioField;
        
        private bool idCompraValePedagioFieldSpecified;
        
        private System.Nullable<bool> viaFacilField;
        
        private bool viaFacilFieldSpecified;
        
        public int IdCompraValePedagio {
            get {
                return this.idCompraValePedagioField;
            }
            set {
                this.idCompraValePedagioField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdCompraValePedagioSpecified {
            get {
                return this.idCompraValePedagioFieldSpecified;
            }
            set {
                this.idCompraValePedagioFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> ViaFacil {
            get {
                return this.viaFacilField;
            }
            set {
                this.viaFacilField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ViaFacilSpecified {
            get {
                return this.viaFacilFieldSpecified;
            }
            set {
                this.viaFacilFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class ConfirmarPedagioResponse {
        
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
}
