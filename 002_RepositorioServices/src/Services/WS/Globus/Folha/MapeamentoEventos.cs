using System;
using System.Xml.Serialization;

// Este código foi gerado por uma ferramenta.
//
//     As alterações ao arquivo poderão causar um comportamento incorreto e serão perdidas se
//     o código for gerado novamente.

namespace Services.WS.Globus.Folha {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bgmrodotec.com.br/globus5/IntegracaoFolha")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://bgmrodotec.com.br/globus5/IntegracaoFolha", IsNullable=false)]
    public class AutenticacaoWebService : System.Web.Services.Protocols.SoapHeader {
        
        private string tokenField;
        
        private int shortCodeField;

        private string nomeMetodoField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        public string Token {
            get {
                return this.tokenField;
            }
            set {
                this.tokenField = value;
            }
        }
        
        public int ShortCode {
            get {
                return this.shortCodeField;
            }
            set {
                this.shortCodeField = value;
            }
        }

        public string NomeMetodo
        {
            get
            {
                return this.nomeMetodoField;
            }
            set
            {
                this.nomeMetodoField = value;
            }
        }

        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bgmrodotec.com.br/globus5/IntegracaoFolha")]
    public class EventoVO {
        
        private int codigoEventoField;
        
        private string descricaoEventoField;
        
        private eTipoEvento tipoEventoField;
        
        private eRotinaEvento rotinaEventoField;
        
        private eIncide incideINSSField;
        
        private eIncide incideFGTSField;
        
        private eIncide incideIRFField;
        
        public int CodigoEvento {
            get {
                return this.codigoEventoField;
            }
            set {
                this.codigoEventoField = value;
            }
        }
        
        public string DescricaoEvento {
            get {
                return this.descricaoEventoField;
            }
            set {
                this.descricaoEventoField = value;
            }
        }
        
        public eTipoEvento TipoEvento {
            get {
                return this.tipoEventoField;
            }
            set {
                this.tipoEventoField = value;
            }
        }
        
        public eRotinaEvento RotinaEvento {
            get {
                return this.rotinaEventoField;
            }
            set {
                this.rotinaEventoField = value;
            }
        }
        
        public eIncide IncideINSS {
            get {
                return this.incideINSSField;
            }
            set {
                this.incideINSSField = value;
            }
        }
        
        public eIncide IncideFGTS {
            get {
                return this.incideFGTSField;
            }
            set {
                this.incideFGTSField = value;
            }
        }
        
        public eIncide IncideIRF {
            get {
                return this.incideIRFField;
            }
            set {
                this.incideIRFField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bgmrodotec.com.br/globus5/IntegracaoFolha")]
    public class FichaFinanceiraVO {
        
        private int empresaField;
        
        private int filialField;
        
        private string matriculaField;
        
        private eTipoColaborador tipoColaboradorField;
        
        private System.DateTime dataCompetenciaField;

        private eTipoPagamento tipoPagamentoField;
        
        private EventoVO eventoField;
        
        private decimal referenciaField;
        
        private decimal valorField;

        private string cNPJField;

        public int Empresa {
            get {
                return this.empresaField;
            }
            set {
                this.empresaField = value;
            }
        }
        
        public int Filial {
            get {
                return this.filialField;
            }
            set {
                this.filialField = value;
            }
        }
        
        public string Matricula {
            get {
                return this.matriculaField;
            }
            set {
                this.matriculaField = value;
            }
        }
        
        public eTipoColaborador TipoColaborador {
            get {
                return this.tipoColaboradorField;
            }
            set {
                this.tipoColaboradorField = value;
            }
        }
        
        public System.DateTime DataCompetencia {
            get {
                return this.dataCompetenciaField;
            }
            set {
                this.dataCompetenciaField = value;
            }
        }
        
        public eTipoPagamento TipoPagamento
        {
            get
            {
                return this.tipoPagamentoField;
            }
            set
            {
                this.tipoPagamentoField = value;
            }
        }

        public EventoVO Evento {
            get {
                return this.eventoField;
            }
            set {
                this.eventoField = value;
            }
        }
        
        public decimal Referencia {
            get {
                return this.referenciaField;
            }
            set {
                this.referenciaField = value;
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

        public string CNPJ
        {
            get
            {
                return this.cNPJField;
            }
            set
            {
                this.cNPJField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bgmrodotec.com.br/globus5/IntegracaoFolha")]
    public class FeriasFuncionarioVO {
        
        private int empresaField;
        
        private int filialField;
        
        private string matriculaField;
        
        private System.DateTime dataGozoInicioField;
        
        private System.DateTime dataGozoFimField;
        
        private System.DateTime dataPeriodoAquisitivoInicioField;
        
        private System.DateTime dataPeriodoAquisitivoFimField;
        
        private System.DateTime dataPagamentoField;

        private string cNPJField;

        public int Empresa {
            get {
                return this.empresaField;
            }
            set {
                this.empresaField = value;
            }
        }
        
        public int Filial {
            get {
                return this.filialField;
            }
            set {
                this.filialField = value;
            }
        }
        
        public string Matricula {
            get {
                return this.matriculaField;
            }
            set {
                this.matriculaField = value;
            }
        }
        
        public System.DateTime DataGozoInicio {
            get {
                return this.dataGozoInicioField;
            }
            set {
                this.dataGozoInicioField = value;
            }
        }
        
        public System.DateTime DataGozoFim {
            get {
                return this.dataGozoFimField;
            }
            set {
                this.dataGozoFimField = value;
            }
        }
        
        public System.DateTime DataPeriodoAquisitivoInicio {
            get {
                return this.dataPeriodoAquisitivoInicioField;
            }
            set {
                this.dataPeriodoAquisitivoInicioField = value;
            }
        }
        
        public System.DateTime DataPeriodoAquisitivoFim {
            get {
                return this.dataPeriodoAquisitivoFimField;
            }
            set {
                this.dataPeriodoAquisitivoFimField = value;
            }
        }
        
        public System.DateTime DataPagamento {
            get {
                return this.dataPagamentoField;
            }
            set {
                this.dataPagamentoField = value;
            }
        }

        public string CNPJ
        {
            get
            {
                return this.cNPJField;
            }
            set
            {
                this.cNPJField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bgmrodotec.com.br/globus5/IntegracaoFolha")]
    public class AfastamentoVO {
        
        private int empresaField;
        
        private int filialField;
        
        private string matriculaField;
        
        private System.DateTime dataAfastamentoField;
        
        private System.Nullable<System.DateTime> dataRetornoField;
        
        private int codigoAfastamentoField;
        
        private string descricaoAfastamentoField;

        private string cNPJField;

        public int Empresa {
            get {
                return this.empresaField;
            }
            set {
                this.empresaField = value;
            }
        }
        
        public int Filial {
            get {
                return this.filialField;
            }
            set {
                this.filialField = value;
            }
        }
        
        public string Matricula {
            get {
                return this.matriculaField;
            }
            set {
                this.matriculaField = value;
            }
        }
        
        public System.DateTime DataAfastamento {
            get {
                return this.dataAfastamentoField;
            }
            set {
                this.dataAfastamentoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> DataRetorno {
            get {
                return this.dataRetornoField;
            }
            set {
                this.dataRetornoField = value;
            }
        }
        
        public int CodigoAfastamento {
            get {
                return this.codigoAfastamentoField;
            }
            set {
                this.codigoAfastamentoField = value;
            }
        }
        
        public string DescricaoAfastamento {
            get {
                return this.descricaoAfastamentoField;
            }
            set {
                this.descricaoAfastamentoField = value;
            }
        }

        public string CNPJ
        {
            get
            {
                return this.cNPJField;
            }
            set
            {
                this.cNPJField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bgmrodotec.com.br/globus5/IntegracaoFolha")]
    public class QuitacaoVO {
        
        private int empresaField;
        
        private int filialField;
        
        private string matriculaField;
        
        private eTipoColaborador tipoColaboradorField;
        
        private System.DateTime dataDesligamentoField;
        
        private int codigoDesligamentoField;

        private string descricaoDesligamentoField;

        private string cNPJField;

        public int Empresa {
            get {
                return this.empresaField;
            }
            set {
                this.empresaField = value;
            }
        }
        
        public int Filial {
            get {
                return this.filialField;
            }
            set {
                this.filialField = value;
            }
        }
        
        public string Matricula {
            get {
                return this.matriculaField;
            }
            set {
                this.matriculaField = value;
            }
        }
        
        public eTipoColaborador TipoColaborador {
            get {
                return this.tipoColaboradorField;
            }
            set {
                this.tipoColaboradorField = value;
            }
        }
        
        public System.DateTime DataDesligamento {
            get {
                return this.dataDesligamentoField;
            }
            set {
                this.dataDesligamentoField = value;
            }
        }
        
        public int CodigoDesligamento {
            get {
                return this.codigoDesligamentoField;
            }
            set {
                this.codigoDesligamentoField = value;
            }
        }
        
        public string DescricaoDesligamento {
            get {
                return this.descricaoDesligamentoField;
            }
            set {
                this.descricaoDesligamentoField = value;
            }
        }

        public string CNPJ
        {
            get
            {
                return this.cNPJField;
            }
            set
            {
                this.cNPJField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://bgmrodotec.com.br/globus5/IntegracaoFolha")]
    public class HistoricoSalarialVO
    {

        private int empresaField;

        private int filialField;

        private string matriculaField;

        private eTipoColaborador tipoColaboradorField;

        private System.DateTime dataVigenciaField;

        private decimal salarioField;

        private int codigoAreaField;

        private string descricaoAreaField;

        private int codigoDepartamentoField;

        private string descricaoDepartamentoField;

        private int codigoSetorField;

        private string descricaoSetorField;

        private int codigoSecaoField;

        private string descricaoSecaoField;

        private int codigoFuncaoField;

        private string descricaoFuncaoField;

        private int codigoSindicatoField;

        private string descricaoSindicatoField;

        private string cNPJField;

        public int Empresa
        {
            get
            {
                return this.empresaField;
            }
            set
            {
                this.empresaField = value;
            }
        }

        public int Filial
        {
            get
            {
                return this.filialField;
            }
            set
            {
                this.filialField = value;
            }
        }

        public string Matricula
        {
            get
            {
                return this.matriculaField;
            }
            set
            {
                this.matriculaField = value;
            }
        }

        public eTipoColaborador TipoColaborador
        {
            get
            {
                return this.tipoColaboradorField;
            }
            set
            {
                this.tipoColaboradorField = value;
            }
        }

        public System.DateTime DataVigencia
        {
            get
            {
                return this.dataVigenciaField;
            }
            set
            {
                this.dataVigenciaField = value;
            }
        }

        public decimal Salario
        {
            get
            {
                return this.salarioField;
            }
            set
            {
                this.salarioField = value;
            }
        }

        public int CodigoArea
        {
            get
            {
                return this.codigoAreaField;
            }
            set
            {
                this.codigoAreaField = value;
            }
        }

        public string DescricaoArea
        {
            get
            {
                return this.descricaoAreaField;
            }
            set
            {
                this.descricaoAreaField = value;
            }
        }

        public int CodigoDepartamento
        {
            get
            {
                return this.codigoDepartamentoField;
            }
            set
            {
                this.codigoDepartamentoField = value;
            }
        }

        public string DescricaoDepartamento
        {
            get
            {
                return this.descricaoDepartamentoField;
            }
            set
            {
                this.descricaoDepartamentoField = value;
            }
        }

        public int CodigoSetor
        {
            get
            {
                return this.codigoSetorField;
            }
            set
            {
                this.codigoSetorField = value;
            }
        }

        public string DescricaoSetor
        {
            get
            {
                return this.descricaoSetorField;
            }
            set
            {
                this.descricaoSetorField = value;
            }
        }

        public int CodigoSecao
        {
            get
            {
                return this.codigoSecaoField;
            }
            set
            {
                this.codigoSecaoField = value;
            }
        }

        public string DescricaoSecao
        {
            get
            {
                return this.descricaoSecaoField;
            }
            set
            {
                this.descricaoSecaoField = value;
            }
        }

        public int CodigoFuncao
        {
            get
            {
                return this.codigoFuncaoField;
            }
            set
            {
                this.codigoFuncaoField = value;
            }
        }

        public string DescricaoFuncao
        {
            get
            {
                return this.descricaoFuncaoField;
            }
            set
            {
                this.descricaoFuncaoField = value;
            }
        }

        public int CodigoSindicato
        {
            get
            {
                return this.codigoSindicatoField;
            }
            set
            {
                this.codigoSindicatoField = value;
            }
        }

        public string DescricaoSindicato
        {
            get
            {
                return this.descricaoSindicatoField;
            }
            set
            {
                this.descricaoSindicatoField = value;
            }
        }

        public string CNPJ
        {
            get
            {
                return this.cNPJField;
            }
            set
            {
                this.cNPJField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://bgmrodotec.com.br/globus5/IntegracaoFolha")]
    public class DocumentosVO
    {

        private int empresaField;

        private int filialField;

        private string matriculaField;

        private eTipoColaborador tipoColaboradorField;

        private string numeroRGField;

        private string orgaoEmissorRGField;

        private System.Nullable<System.DateTime> dataExpedicaoRGField;

        private string ufRGField;

        private string numeroCPFField;

        private string numeroPISField;

        private string bancoPISField;

        private string agenciaPISField;

        private string numeroCTPSField;

        private string serieCTPSField;

        private string ufCTPSField;

        private System.Nullable<System.DateTime> dataExpedicaoCTPSField;

        private string numeroCNHField;

        private string categoriaCNHField;

        private System.Nullable<System.DateTime> vencimentoCNHField;

        private System.Nullable<System.DateTime> dataExpedicaoCNHField;

        private string numeroFGTSField;

        private string numeroReservistaField;

        private string categoriaReservistaField;

        private System.Nullable<System.DateTime> dataExpedicaoReservistaField;

        private string numeroTituloEleitorField;

        private string secaoTituloEleitorField;

        private string zonaTituloEleitorField;

        private System.Nullable<System.DateTime> dataExpedicaoTituloEleitorField;

        private string numeroCOGField;

        private System.Nullable<System.DateTime> dataExpedicaoCOGField;

        private System.Nullable<System.DateTime> vencimentoCOGField;

        private string numeroANTTField;

        private System.Nullable<System.DateTime> dataExpedicaoANTTField;

        private System.Nullable<System.DateTime> vencimentoANTTField;

        private string numeroMOPEField;

        private System.Nullable<System.DateTime> dataExpedicaoMOPEField;

        private System.Nullable<System.DateTime> vencimentoMOPEField;

        private string prontuarioANTTSISMOTField;

        private System.Nullable<System.DateTime> dataCadastramentoField;

        private System.Nullable<System.DateTime> dataCertidaoCriminalEstadualField;

        private System.Nullable<System.DateTime> dataCertidaoCriminalFederalField;

        private string cNPJField;

        public int Empresa
        {
            get
            {
                return this.empresaField;
            }
            set
            {
                this.empresaField = value;
            }
        }

        public int Filial
        {
            get
            {
                return this.filialField;
            }
            set
            {
                this.filialField = value;
            }
        }

        public string Matricula
        {
            get
            {
                return this.matriculaField;
            }
            set
            {
                this.matriculaField = value;
            }
        }

        public eTipoColaborador TipoColaborador
        {
            get
            {
                return this.tipoColaboradorField;
            }
            set
            {
                this.tipoColaboradorField = value;
            }
        }

        public string NumeroRG
        {
            get
            {
                return this.numeroRGField;
            }
            set
            {
                this.numeroRGField = value;
            }
        }

        public string OrgaoEmissorRG
        {
            get
            {
                return this.orgaoEmissorRGField;
            }
            set
            {
                this.orgaoEmissorRGField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<System.DateTime> DataExpedicaoRG
        {
            get
            {
                return this.dataExpedicaoRGField;
            }
            set
            {
                this.dataExpedicaoRGField = value;
            }
        }

        public string UfRG
        {
            get
            {
                return this.ufRGField;
            }
            set
            {
                this.ufRGField = value;
            }
        }

        public string NumeroCPF
        {
            get
            {
                return this.numeroCPFField;
            }
            set
            {
                this.numeroCPFField = value;
            }
        }

        public string NumeroPIS
        {
            get
            {
                return this.numeroPISField;
            }
            set
            {
                this.numeroPISField = value;
            }
        }

        public string BancoPIS
        {
            get
            {
                return this.bancoPISField;
            }
            set
            {
                this.bancoPISField = value;
            }
        }

        public string AgenciaPIS
        {
            get
            {
                return this.agenciaPISField;
            }
            set
            {
                this.agenciaPISField = value;
            }
        }

        public string NumeroCTPS
        {
            get
            {
                return this.numeroCTPSField;
            }
            set
            {
                this.numeroCTPSField = value;
            }
        }

        public string SerieCTPS
        {
            get
            {
                return this.serieCTPSField;
            }
            set
            {
                this.serieCTPSField = value;
            }
        }

        public string UfCTPS
        {
            get
            {
                return this.ufCTPSField;
            }
            set
            {
                this.ufCTPSField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<System.DateTime> DataExpedicaoCTPS
        {
            get
            {
                return this.dataExpedicaoCTPSField;
            }
            set
            {
                this.dataExpedicaoCTPSField = value;
            }
        }

        public string NumeroCNH
        {
            get
            {
                return this.numeroCNHField;
            }
            set
            {
                this.numeroCNHField = value;
            }
        }

        public string CategoriaCNH
        {
            get
            {
                return this.categoriaCNHField;
            }
            set
            {
                this.categoriaCNHField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<System.DateTime> VencimentoCNH
        {
            get
            {
                return this.vencimentoCNHField;
            }
            set
            {
                this.vencimentoCNHField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<System.DateTime> DataExpedicaoCNH
        {
            get
            {
                return this.dataExpedicaoCNHField;
            }
            set
            {
                this.dataExpedicaoCNHField = value;
            }
        }

        public string NumeroFGTS
        {
            get
            {
                return this.numeroFGTSField;
            }
            set
            {
                this.numeroFGTSField = value;
            }
        }

        public string NumeroReservista
        {
            get
            {
                return this.numeroReservistaField;
            }
            set
            {
                this.numeroReservistaField = value;
            }
        }

        public string CategoriaReservista
        {
            get
            {
                return this.categoriaReservistaField;
            }
            set
            {
                this.categoriaReservistaField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<System.DateTime> DataExpedicaoReservista
        {
            get
            {
                return this.dataExpedicaoReservistaField;
            }
            set
            {
                this.dataExpedicaoReservistaField = value;
            }
        }

        public string NumeroTituloEleitor
        {
            get
            {
                return this.numeroTituloEleitorField;
            }
            set
            {
                this.numeroTituloEleitorField = value;
            }
        }

        public string SecaoTituloEleitor
        {
            get
            {
                return this.secaoTituloEleitorField;
            }
            set
            {
                this.secaoTituloEleitorField = value;
            }
        }

        public string ZonaTituloEleitor
        {
            get
            {
                return this.zonaTituloEleitorField;
            }
            set
            {
                this.zonaTituloEleitorField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<System.DateTime> DataExpedicaoTituloEleitor
        {
            get
            {
                return this.dataExpedicaoTituloEleitorField;
            }
            set
            {
                this.dataExpedicaoTituloEleitorField = value;
            }
        }

        public string NumeroCOG
        {
            get
            {
                return this.numeroCOGField;
            }
            set
            {
                this.numeroCOGField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<System.DateTime> DataExpedicaoCOG
        {
            get
            {
                return this.dataExpedicaoCOGField;
            }
            set
            {
                this.dataExpedicaoCOGField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<System.DateTime> VencimentoCOG
        {
            get
            {
                return this.vencimentoCOGField;
            }
            set
            {
                this.vencimentoCOGField = value;
            }
        }

        public string NumeroANTT
        {
            get
            {
                return this.numeroANTTField;
            }
            set
            {
                this.numeroANTTField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<System.DateTime> DataExpedicaoANTT
        {
            get
            {
                return this.dataExpedicaoANTTField;
            }
            set
            {
                this.dataExpedicaoANTTField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<System.DateTime> VencimentoANTT
        {
            get
            {
                return this.vencimentoANTTField;
            }
            set
            {
                this.vencimentoANTTField = value;
            }
        }

        public string NumeroMOPE
        {
            get
            {
                return this.numeroMOPEField;
            }
            set
            {
                this.numeroMOPEField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<System.DateTime> DataExpedicaoMOPE
        {
            get
            {
                return this.dataExpedicaoMOPEField;
            }
            set
            {
                this.dataExpedicaoMOPEField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<System.DateTime> VencimentoMOPE
        {
            get
            {
                return this.vencimentoMOPEField;
            }
            set
            {
                this.vencimentoMOPEField = value;
            }
        }

        public string ProntuarioANTTSISMOT
        {
            get
            {
                return this.prontuarioANTTSISMOTField;
            }
            set
            {
                this.prontuarioANTTSISMOTField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<System.DateTime> DataCadastramento
        {
            get
            {
                return this.dataCadastramentoField;
            }
            set
            {
                this.dataCadastramentoField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<System.DateTime> DataCertidaoCriminalEstadual
        {
            get
            {
                return this.dataCertidaoCriminalEstadualField;
            }
            set
            {
                this.dataCertidaoCriminalEstadualField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<System.DateTime> DataCertidaoCriminalFederal
        {
            get
            {
                return this.dataCertidaoCriminalFederalField;
            }
            set
            {
                this.dataCertidaoCriminalFederalField = value;
            }
        }

        public string CNPJ
        {
            get
            {
                return this.cNPJField;
            }
            set
            {
                this.cNPJField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bgmrodotec.com.br/globus5/IntegracaoFolha")]
    public class RetornoVO {
        
        private int empresaField;
        
        private int filialField;
        
        private string matriculaField;
        
        private eTipoColaborador tipoColaboradorField;
        
        private System.Nullable<int> codigoInternoFuncionarioField;
        
        private System.Nullable<System.DateTime> dataField;

        private string cNPJField;

        public int Empresa {
            get {
                return this.empresaField;
            }
            set {
                this.empresaField = value;
            }
        }
        
        public int Filial {
            get {
                return this.filialField;
            }
            set {
                this.filialField = value;
            }
        }
        
        public string Matricula {
            get {
                return this.matriculaField;
            }
            set {
                this.matriculaField = value;
            }
        }
        
        public eTipoColaborador TipoColaborador {
            get {
                return this.tipoColaboradorField;
            }
            set {
                this.tipoColaboradorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> CodigoInternoFuncionario {
            get {
                return this.codigoInternoFuncionarioField;
            }
            set {
                this.codigoInternoFuncionarioField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> Data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }

        public string CNPJ
        {
            get
            {
                return this.cNPJField;
            }
            set
            {
                this.cNPJField = value;
            }
        }
    }
}
