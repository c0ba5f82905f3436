namespace Repositorio.Services.WS.Target
{
	using System;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Web.Services;
	using System.Xml.Serialization;


[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
public partial class OperacaoTransporteResponse {
    
    private ErroResponse erroField;
    
    private int idOperacaoTransporteField;

    private bool idOperacaoTransporteFieldSpecified;
    
    private string cIOTField;
    
    private string codigoCentroDeCustoField;
    
    private string nCMField;
    
    private string proprietarioCargaField;
    
    private System.Nullable<decimal> pesoCargaField;

    private bool pesoCargaFieldSpecified;
    
    private string tipoOperacaoField;
    
    private System.Nullable<int> municipioOrigemCodigoIBGEField;

    private bool municipioOrigemCodigoIBGEFieldSpecified;
    
    private System.Nullable<int> municipioDestinoCodigoIBGEField;

    private bool municipioDestinoCodigoIBGEFieldSpecified;
    
    private System.Nullable<System.DateTime> dataHoraInicioField;

    private bool dataHoraInicioFieldSpecified;
    
    private System.DateTime dataHoraTerminoField;

    private bool dataHoraTerminoFieldSpecified;
    
    private string cPFCNPJContratadoField;
    
    private System.Nullable<decimal> valorFreteField;

    private bool valorFreteFieldSpecified;
    
    private System.Nullable<decimal> valorCombustivelField;

    private bool valorCombustivelFieldSpecified;
    
    private System.Nullable<decimal> valorPedagioField;

    private bool valorPedagioFieldSpecified;
    
    private System.Nullable<decimal> valorDespesasField;

    private bool valorDespesasFieldSpecified;
    
    private System.Nullable<decimal> valorImpostoSestSenatField;

    private bool valorImpostoSestSenatFieldSpecified;
    
    private System.Nullable<decimal> valorImpostoIRRFField;

    private bool valorImpostoIRRFFieldSpecified;
    
    private System.Nullable<decimal> valorImpostoINSSField;

    private bool valorImpostoINSSFieldSpecified;
    
    private System.Nullable<decimal> valorImpostoIcmsIssqnField;

    private bool valorImpostoIcmsIssqnFieldSpecified;
    
    private System.Nullable<bool> parcelaUnicaField;

    private bool parcelaUnicaFieldSpecified;
    
    private int modoCompraValePedagioField;

    private bool modoCompraValePedagioFieldSpecified;
    
    private int categoriaVeiculoField;

    private bool categoriaVeiculoFieldSpecified;
    
    private string nomeMotoristaField;
    
    private string cPFMotoristaField;
    
    private string rNTRCMotoristaField;
    
    private bool triadaField;

    private bool triadaFieldSpecified;
    
    private string itemFinanceiroField;
    
    private OperacaoTransporteParcelasResponse[] parcelasField;
    
    private OperacaoTransporteVeiculoResponse[] veiculosField;
    
    private System.Nullable<decimal> valorContratadoField;

    private bool valorContratadoFieldSpecified;
    
    private bool dispensadoPelaANTTField;

    private bool dispensadoPelaANTTFieldSpecified;
    
    private System.Nullable<decimal> tarifasBancariasField;

    private bool tarifasBancariasFieldSpecified;
    
    private System.Nullable<decimal> valorImpostoPISField;

    private bool valorImpostoPISFieldSpecified;
    
    private System.Nullable<decimal> valorImpostoCofinsField;

    private bool valorImpostoCofinsFieldSpecified;
    
    private System.Nullable<decimal> baseCalculoPISCofinsField;

    private bool baseCalculoPISCofinsFieldSpecified;
    
    private System.Nullable<decimal> valorDescontoAntecipadoField;

    private bool valorDescontoAntecipadoFieldSpecified;
    
    private System.Nullable<int> idCompraValePedagioField;

    private bool idCompraValePedagioFieldSpecified;
    
    private string cPFCNPJParticipanteDestinatarioField;
    
    private string cPFCNPJParticipanteContratanteField;
    
    private string cPFCNPJParticipanteSubcontratanteField;
    
    private string cPFCNPJParticipanteConsignatarioField;
    
    private string numeroLacreTransporteCombustivelField;
    
    private string participantesDestinatariosField;
    
    private string statusOperacaoField;
    
    private System.Nullable<bool> quitacaoField;

    private bool quitacaoFieldSpecified;
    
    private DadosQuitacaoFreteResponse dadosQuitacaoField;
    
    private string mensagemRetornoField;
    
    private string documentoValePedagioField;
    
    private string chaveQuitacaoField;
    
    private System.Nullable<decimal> valorImpostoISSField;

    private bool valorImpostoISSFieldSpecified;
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
    public ErroResponse Erro {
        get {
            return this.erroField;
        }
        set {
            this.erroField = value;
        }
    }
    
    public int IdOperacaoTransporte {
        get {
            return this.idOperacaoTransporteField;
        }
        set {
            this.idOperacaoTransporteField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool IdOperacaoTransporteSpecified {
        get {
            return this.idOperacaoTransporteFieldSpecified;
        }
        set {
            this.idOperacaoTransporteFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
    public string CIOT {
        get {
            return this.cIOTField;
        }
        set {
            this.cIOTField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
    public string CodigoCentroDeCusto {
        get {
            return this.codigoCentroDeCustoField;
        }
        set {
            this.codigoCentroDeCustoField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
    public string NCM {
        get {
            return this.nCMField;
        }
        set {
            this.nCMField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
    public string ProprietarioCarga {
        get {
            return this.proprietarioCargaField;
        }
        set {
            this.proprietarioCargaField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
    public System.Nullable<decimal> PesoCarga {
        get {
            return this.pesoCargaField;
        }
        set {
            this.pesoCargaField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool PesoCargaSpecified {
        get {
            return this.pesoCargaFieldSpecified;
        }
        set {
            this.pesoCargaFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
    public string TipoOperacao {
        get {
            return this.tipoOperacaoField;
        }
        set {
            this.tipoOperacaoField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
    public System.Nullable<int> MunicipioOrigemCodigoIBGE {
        get {
            return this.municipioOrigemCodigoIBGEField;
        }
        set {
            this.municipioOrigemCodigoIBGEField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool MunicipioOrigemCodigoIBGESpecified {
        get {
            return this.municipioOrigemCodigoIBGEFieldSpecified;
        }
        set {
            this.municipioOrigemCodigoIBGEFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
    public System.Nullable<int> MunicipioDestinoCodigoIBGE {
        get {
            return this.municipioDestinoCodigoIBGEField;
        }
        set {
            this.municipioDestinoCodigoIBGEField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool MunicipioDestinoCodigoIBGESpecified {
        get {
            return this.municipioDestinoCodigoIBGEFieldSpecified;
        }
        set {
            this.municipioDestinoCodigoIBGEFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
    public System.Nullable<System.DateTime> DataHoraInicio {
        get {
            return this.dataHoraInicioField;
        }
        set {
            this.dataHoraInicioField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool DataHoraInicioSpecified {
        get {
            return this.dataHoraInicioFieldSpecified;
        }
        set {
            this.dataHoraInicioFieldSpecified = value;
        }
    }
    
    public System.DateTime DataHoraTermino {
        get {
            return this.dataHoraTerminoField;
        }
        set {
            this.dataHoraTerminoField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool DataHoraTerminoSpecified {
        get {
            return this.dataHoraTerminoFieldSpecified;
        }
        set {
            this.dataHoraTerminoFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
    public string CPFCNPJContratado {
        get {
            return this.cPFCNPJContratadoField;
        }
        set {
            this.cPFCNPJContratadoField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
    public System.Nullable<decimal> ValorFrete {
        get {
            return this.valorFreteField;
        }
        set {
            this.valorFreteField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ValorFreteSpecified {
        get {
            return this.valorFreteFieldSpecified;
        }
        set {
            this.valorFreteFieldSpecified = value;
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
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
    public System.Nullable<decimal> ValorPedagio {
        get {
            return this.valorPedagioField;
        }
        set {
            this.valorPedagioField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ValorPedagioSpecified {
        get {
            return this.valorPedagioFieldSpecified;
        }
        set {
            this.valorPedagioFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
    public System.Nullable<decimal> ValorDespesas {
        get {
            return this.valorDespesasField;
        }
        set {
            this.valorDespesasField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ValorDespesasSpecified {
        get {
            return this.valorDespesasFieldSpecified;
        }
        set {
            this.valorDespesasFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
    public System.Nullable<decimal> ValorImpostoSestSenat {
        get {
            return this.valorImpostoSestSenatField;
        }
        set {
            this.valorImpostoSestSenatField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ValorImpostoSestSenatSpecified {
        get {
            return this.valorImpostoSestSenatFieldSpecified;
        }
        set {
            this.valorImpostoSestSenatFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
    public System.Nullable<decimal> ValorImpostoIRRF {
        get {
            return this.valorImpostoIRRFField;
        }
        set {
            this.valorImpostoIRRFField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ValorImpostoIRRFSpecified {
        get {
            return this.valorImpostoIRRFFieldSpecified;
        }
        set {
            this.valorImpostoIRRFFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
    public System.Nullable<decimal> ValorImpostoINSS {
        get {
            return this.valorImpostoINSSField;
        }
        set {
            this.valorImpostoINSSField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ValorImpostoINSSSpecified {
        get {
            return this.valorImpostoINSSFieldSpecified;
        }
        set {
            this.valorImpostoINSSFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
    public System.Nullable<decimal> ValorImpostoIcmsIssqn {
        get {
            return this.valorImpostoIcmsIssqnField;
        }
        set {
            this.valorImpostoIcmsIssqnField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ValorImpostoIcmsIssqnSpecified {
        get {
            return this.valorImpostoIcmsIssqnFieldSpecified;
        }
        set {
            this.valorImpostoIcmsIssqnFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
    public System.Nullable<bool> ParcelaUnica {
        get {
            return this.parcelaUnicaField;
        }
        set {
            this.parcelaUnicaField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ParcelaUnicaSpecified {
        get {
            return this.parcelaUnicaFieldSpecified;
        }
        set {
            this.parcelaUnicaFieldSpecified = value;
        }
    }
    
    public int ModoCompraValePedagio {
        get {
            return this.modoCompraValePedagioField;
        }
        set {
            this.modoCompraValePedagioField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ModoCompraValePedagioSpecified {
        get {
            return this.modoCompraValePedagioFieldSpecified;
        }
        set {
            this.modoCompraValePedagioFieldSpecified = value;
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
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
    public string NomeMotorista {
        get {
            return this.nomeMotoristaField;
        }
        set {
            this.nomeMotoristaField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
    public string CPFMotorista {
        get {
            return this.cPFMotoristaField;
        }
        set {
            this.cPFMotoristaField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
    public string RNTRCMotorista {
        get {
            return this.rNTRCMotoristaField;
        }
        set {
            this.rNTRCMotoristaField = value;
        }
    }
    
    public bool Triada {
        get {
            return this.triadaField;
        }
        set {
            this.triadaField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool TriadaSpecified {
        get {
            return this.triadaFieldSpecified;
        }
        set {
            this.triadaFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
    public string ItemFinanceiro {
        get {
            return this.itemFinanceiroField;
        }
        set {
            this.itemFinanceiroField = value;
        }
    }
    
    [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
    public OperacaoTransporteParcelasResponse[] Parcelas {
        get {
            return this.parcelasField;
        }
        set {
            this.parcelasField = value;
        }
    }
    
    [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
    public OperacaoTransporteVeiculoResponse[] Veiculos {
        get {
            return this.veiculosField;
        }
        set {
            this.veiculosField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
    public System.Nullable<decimal> ValorContratado {
        get {
            return this.valorContratadoField;
        }
        set {
            this.valorContratadoField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ValorContratadoSpecified {
        get {
            return this.valorContratadoFieldSpecified;
        }
        set {
            this.valorContratadoFieldSpecified = value;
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
    public System.Nullable<decimal> TarifasBancarias {
        get {
            return this.tarifasBancariasField;
        }
        set {
            this.tarifasBancariasField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool TarifasBancariasSpecified {
        get {
            return this.tarifasBancariasFieldSpecified;
        }
        set {
            this.tarifasBancariasFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
    public System.Nullable<decimal> ValorImpostoPIS {
        get {
            return this.valorImpostoPISField;
        }
        set {
            this.valorImpostoPISField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ValorImpostoPISSpecified {
        get {
            return this.valorImpostoPISFieldSpecified;
        }
        set {
            this.valorImpostoPISFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
    public System.Nullable<decimal> ValorImpostoCofins {
        get {
            return this.valorImpostoCofinsField;
        }
        set {
            this.valorImpostoCofinsField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ValorImpostoCofinsSpecified {
        get {
            return this.valorImpostoCofinsFieldSpecified;
        }
        set {
            this.valorImpostoCofinsFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
    public System.Nullable<decimal> BaseCalculoPISCofins {
        get {
            return this.baseCalculoPISCofinsField;
        }
        set {
            this.baseCalculoPISCofinsField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool BaseCalculoPISCofinsSpecified {
        get {
            return this.baseCalculoPISCofinsFieldSpecified;
        }
        set {
            this.baseCalculoPISCofinsFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
    public System.Nullable<decimal> ValorDescontoAntecipado {
        get {
            return this.valorDescontoAntecipadoField;
        }
        set {
            this.valorDescontoAntecipadoField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ValorDescontoAntecipadoSpecified {
        get {
            return this.valorDescontoAntecipadoFieldSpecified;
        }
        set {
            this.valorDescontoAntecipadoFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
    public System.Nullable<int> IdCompraValePedagio {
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
    public string CPFCNPJParticipanteDestinatario {
        get {
            return this.cPFCNPJParticipanteDestinatarioField;
        }
        set {
            this.cPFCNPJParticipanteDestinatarioField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
    public string CPFCNPJParticipanteContratante {
        get {
            return this.cPFCNPJParticipanteContratanteField;
        }
        set {
            this.cPFCNPJParticipanteContratanteField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
    public string CPFCNPJParticipanteSubcontratante {
        get {
            return this.cPFCNPJParticipanteSubcontratanteField;
        }
        set {
            this.cPFCNPJParticipanteSubcontratanteField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
    public string CPFCNPJParticipanteConsignatario {
        get {
            return this.cPFCNPJParticipanteConsignatarioField;
        }
        set {
            this.cPFCNPJParticipanteConsignatarioField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
    public string NumeroLacreTransporteCombustivel {
        get {
            return this.numeroLacreTransporteCombustivelField;
        }
        set {
            this.numeroLacreTransporteCombustivelField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
    public string ParticipantesDestinatarios {
        get {
            return this.participantesDestinatariosField;
        }
        set {
            this.participantesDestinatariosField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
    public string StatusOperacao {
        get {
            return this.statusOperacaoField;
        }
        set {
            this.statusOperacaoField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
    public System.Nullable<bool> Quitacao {
        get {
            return this.quitacaoField;
        }
        set {
            this.quitacaoField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool QuitacaoSpecified {
        get {
            return this.quitacaoFieldSpecified;
        }
        set {
            this.quitacaoFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
    public DadosQuitacaoFreteResponse DadosQuitacao {
        get {
            return this.dadosQuitacaoField;
        }
        set {
            this.dadosQuitacaoField = value;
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
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
    public string DocumentoValePedagio {
        get {
            return this.documentoValePedagioField;
        }
        set {
            this.documentoValePedagioField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
    public string ChaveQuitacao {
        get {
            return this.chaveQuitacaoField;
        }
        set {
            this.chaveQuitacaoField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
    public System.Nullable<decimal> ValorImpostoISS {
        get {
            return this.valorImpostoISSField;
        }
        set {
            this.valorImpostoISSField = value;
        }
    }
    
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
}
