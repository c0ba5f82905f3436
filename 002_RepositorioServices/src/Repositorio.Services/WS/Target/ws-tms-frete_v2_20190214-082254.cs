namespace Repositorio.Services.WS.Target {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class TransportadorRequest {
        
        private int instrucaoField;
        
        private bool instrucaoFieldSpecified;
        
        private string rNTRCField;
        
        private string cPFCNPJField;
        
        private string nomeField;
        
        private string sobrenomeField;
        
        private string razaoSocialField;
        
        private System.Nullable<System.DateTime> dataNascimentoField;
        
        private bool dataNascimentoFieldSpecified;
        
        private string rgField;
        
        private string orgaoEmissorRgField;
        
        private string cNHField;
        
        private string tipoCNHField;
        
        private System.Nullable<System.DateTime> dataValidadeCNHField;
        
        private bool dataValidadeCNHFieldSpecified;
        
        private string sexoField;
        
        private string naturalidadeField;
        
        private string nacionalidadeField;
        
        private string inscricaoEstadualField;
        
        private string inscricaoMunicipalField;
        
        private string nomeFantasiaField;
        
        private System.Nullable<System.DateTime> dataInscricaoField;
        
        private bool dataInscricaoFieldSpecified;
        
        private System.Nullable<int> idDmAtividadeEconomicaField;
        
        private bool idDmAtividadeEconomicaFieldSpecified;
        
        private string enderecoField;
        
        private string numeroEnderecoField;
        
        private string enderecoComplementoField;
        
        private string bairroField;
        
        private string cEPField;
        
        private System.Nullable<int> codigoIBGEMunicipioField;
        
        private bool codigoIBGEMunicipioFieldSpecified;
        
        private string identificadorEnderecoField;
        
        private System.Nullable<long> telefoneFixoField;
        
        private bool telefoneFixoFieldSpecified;
        
        private System.Nullable<long> telefoneCelularField;
        
        private bool telefoneCelularFieldSpecified;
        
        private System.Nullable<int> estadoCivilField;
        
        private bool estadoCivilFieldSpecified;
        
        private string emailField;
        
        private string usuarioField;
        
        private string codigoBancoField;
        
        private string codigoAgenciaField;
        
        private string digitoAgenciaField;
        
        private string contaCorrenteField;
        
        private string digitoContaCorrenteField;
        
        private System.Nullable<bool> flagContaPoupancaField;
        
        private bool flagContaPoupancaFieldSpecified;
        
        private string variacaoContaPoupancaField;
        
        private string nomeContatoField;
        
        private string cargoContatoField;
        
        private string cPFCNPJContatoField;
        
        private System.Nullable<long> telefoneFixoContatoField;
        
        private bool telefoneFixoContatoFieldSpecified;
        
        private System.Nullable<long> telefoneCelularContatoField;
        
        private bool telefoneCelularContatoFieldSpecified;
        
        private string emailContatoField;
        
        private System.Nullable<System.DateTime> dataNascimentoContatoField;
        
        private bool dataNascimentoContatoFieldSpecified;
        
        private string rGContatoField;
        
        private string orgaoEmissorRgContatoField;
        
        private string pisPasepField;
        
        /// <remarks/>
        public int Instrucao {
            get {
                return this.instrucaoField;
            }
            set {
                this.instrucaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InstrucaoSpecified {
            get {
                return this.instrucaoFieldSpecified;
            }
            set {
                this.instrucaoFieldSpecified = value;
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
        public string Nome {
            get {
                return this.nomeField;
            }
            set {
                this.nomeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Sobrenome {
            get {
                return this.sobrenomeField;
            }
            set {
                this.sobrenomeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RazaoSocial {
            get {
                return this.razaoSocialField;
            }
            set {
                this.razaoSocialField = value;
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
        public string RG {
            get {
                return this.rgField;
            }
            set {
                this.rgField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string OrgaoEmissorRg {
            get {
                return this.orgaoEmissorRgField;
            }
            set {
                this.orgaoEmissorRgField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CNH {
            get {
                return this.cNHField;
            }
            set {
                this.cNHField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string TipoCNH {
            get {
                return this.tipoCNHField;
            }
            set {
                this.tipoCNHField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> DataValidadeCNH {
            get {
                return this.dataValidadeCNHField;
            }
            set {
                this.dataValidadeCNHField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DataValidadeCNHSpecified {
            get {
                return this.dataValidadeCNHFieldSpecified;
            }
            set {
                this.dataValidadeCNHFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Sexo {
            get {
                return this.sexoField;
            }
            set {
                this.sexoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Naturalidade {
            get {
                return this.naturalidadeField;
            }
            set {
                this.naturalidadeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Nacionalidade {
            get {
                return this.nacionalidadeField;
            }
            set {
                this.nacionalidadeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string InscricaoEstadual {
            get {
                return this.inscricaoEstadualField;
            }
            set {
                this.inscricaoEstadualField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string InscricaoMunicipal {
            get {
                return this.inscricaoMunicipalField;
            }
            set {
                this.inscricaoMunicipalField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string NomeFantasia {
            get {
                return this.nomeFantasiaField;
            }
            set {
                this.nomeFantasiaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> DataInscricao {
            get {
                return this.dataInscricaoField;
            }
            set {
                this.dataInscricaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DataInscricaoSpecified {
            get {
                return this.dataInscricaoFieldSpecified;
            }
            set {
                this.dataInscricaoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> IdDmAtividadeEconomica {
            get {
                return this.idDmAtividadeEconomicaField;
            }
            set {
                this.idDmAtividadeEconomicaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdDmAtividadeEconomicaSpecified {
            get {
                return this.idDmAtividadeEconomicaFieldSpecified;
            }
            set {
                this.idDmAtividadeEconomicaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Endereco {
            get {
                return this.enderecoField;
            }
            set {
                this.enderecoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string NumeroEndereco {
            get {
                return this.numeroEnderecoField;
            }
            set {
                this.numeroEnderecoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string EnderecoComplemento {
            get {
                return this.enderecoComplementoField;
            }
            set {
                this.enderecoComplementoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Bairro {
            get {
                return this.bairroField;
            }
            set {
                this.bairroField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CEP {
            get {
                return this.cEPField;
            }
            set {
                this.cEPField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> CodigoIBGEMunicipio {
            get {
                return this.codigoIBGEMunicipioField;
            }
            set {
                this.codigoIBGEMunicipioField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CodigoIBGEMunicipioSpecified {
            get {
                return this.codigoIBGEMunicipioFieldSpecified;
            }
            set {
                this.codigoIBGEMunicipioFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string IdentificadorEndereco {
            get {
                return this.identificadorEnderecoField;
            }
            set {
                this.identificadorEnderecoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<long> TelefoneFixo {
            get {
                return this.telefoneFixoField;
            }
            set {
                this.telefoneFixoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TelefoneFixoSpecified {
            get {
                return this.telefoneFixoFieldSpecified;
            }
            set {
                this.telefoneFixoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<long> TelefoneCelular {
            get {
                return this.telefoneCelularField;
            }
            set {
                this.telefoneCelularField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TelefoneCelularSpecified {
            get {
                return this.telefoneCelularFieldSpecified;
            }
            set {
                this.telefoneCelularFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> EstadoCivil {
            get {
                return this.estadoCivilField;
            }
            set {
                this.estadoCivilField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EstadoCivilSpecified {
            get {
                return this.estadoCivilFieldSpecified;
            }
            set {
                this.estadoCivilFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Usuario {
            get {
                return this.usuarioField;
            }
            set {
                this.usuarioField = value;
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
        public string CodigoAgencia {
            get {
                return this.codigoAgenciaField;
            }
            set {
                this.codigoAgenciaField = value;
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
        public string ContaCorrente {
            get {
                return this.contaCorrenteField;
            }
            set {
                this.contaCorrenteField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DigitoContaCorrente {
            get {
                return this.digitoContaCorrenteField;
            }
            set {
                this.digitoContaCorrenteField = value;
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
        public string NomeContato {
            get {
                return this.nomeContatoField;
            }
            set {
                this.nomeContatoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CargoContato {
            get {
                return this.cargoContatoField;
            }
            set {
                this.cargoContatoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CPFCNPJContato {
            get {
                return this.cPFCNPJContatoField;
            }
            set {
                this.cPFCNPJContatoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<long> TelefoneFixoContato {
            get {
                return this.telefoneFixoContatoField;
            }
            set {
                this.telefoneFixoContatoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TelefoneFixoContatoSpecified {
            get {
                return this.telefoneFixoContatoFieldSpecified;
            }
            set {
                this.telefoneFixoContatoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<long> TelefoneCelularContato {
            get {
                return this.telefoneCelularContatoField;
            }
            set {
                this.telefoneCelularContatoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TelefoneCelularContatoSpecified {
            get {
                return this.telefoneCelularContatoFieldSpecified;
            }
            set {
                this.telefoneCelularContatoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string EmailContato {
            get {
                return this.emailContatoField;
            }
            set {
                this.emailContatoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> DataNascimentoContato {
            get {
                return this.dataNascimentoContatoField;
            }
            set {
                this.dataNascimentoContatoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DataNascimentoContatoSpecified {
            get {
                return this.dataNascimentoContatoFieldSpecified;
            }
            set {
                this.dataNascimentoContatoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RGContato {
            get {
                return this.rGContatoField;
            }
            set {
                this.rGContatoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string OrgaoEmissorRgContato {
            get {
                return this.orgaoEmissorRgContatoField;
            }
            set {
                this.orgaoEmissorRgContatoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string PisPasep {
            get {
                return this.pisPasepField;
            }
            set {
                this.pisPasepField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class ResultadoPaginadoMotoristaResponse {
        
        private ErroResponse erroField;
        
        private MotoristaResponse[] itensField;
        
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
        public MotoristaResponse[] Itens {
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
    public partial class MotoristaResponse {
        
        private ErroResponse erroField;
        
        private int idMotoristaField;
        
        private bool idMotoristaFieldSpecified;
        
        private string nomeField;
        
        private string sobrenomeField;
        
        private string cPFField;
        
        private string numeroRGField;
        
        private string orgaoEmissorRgField;
        
        private System.DateTime dataNascimentoField;
        
        private bool dataNascimentoFieldSpecified;
        
        private string sexoField;
        
        private string estadoCivilField;
        
        private string nomePaiField;
        
        private string nomeMaeField;
        
        private string emailField;
        
        private string telefoneField;
        
        private string telefoneCelularField;
        
        private string nacionalidadeField;
        
        private string enderecoField;
        
        private string numeroPortaField;
        
        private string enderecoComplementoField;
        
        private string cEPField;
        
        private string bairroField;
        
        private string cidadeField;
        
        private string ufField;
        
        private string codigoBancoField;
        
        private string codigoAgenciaField;
        
        private string digitoAgenciaField;
        
        private string contaCorrenteField;
        
        private string digitoContaCorrenteField;
        
        private bool flagContaPoupancaField;
        
        private bool flagContaPoupancaFieldSpecified;
        
        private string variacaoContaPoupancaField;
        
        private bool ativoField;
        
        private bool ativoFieldSpecified;
        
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
        public int IdMotorista {
            get {
                return this.idMotoristaField;
            }
            set {
                this.idMotoristaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdMotoristaSpecified {
            get {
                return this.idMotoristaFieldSpecified;
            }
            set {
                this.idMotoristaFieldSpecified = value;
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
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Sobrenome {
            get {
                return this.sobrenomeField;
            }
            set {
                this.sobrenomeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CPF {
            get {
                return this.cPFField;
            }
            set {
                this.cPFField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string NumeroRG {
            get {
                return this.numeroRGField;
            }
            set {
                this.numeroRGField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string OrgaoEmissorRg {
            get {
                return this.orgaoEmissorRgField;
            }
            set {
                this.orgaoEmissorRgField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime DataNascimento {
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
        public string Sexo {
            get {
                return this.sexoField;
            }
            set {
                this.sexoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string EstadoCivil {
            get {
                return this.estadoCivilField;
            }
            set {
                this.estadoCivilField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string NomePai {
            get {
                return this.nomePaiField;
            }
            set {
                this.nomePaiField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string NomeMae {
            get {
                return this.nomeMaeField;
            }
            set {
                this.nomeMaeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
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
        public string TelefoneCelular {
            get {
                return this.telefoneCelularField;
            }
            set {
                this.telefoneCelularField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Nacionalidade {
            get {
                return this.nacionalidadeField;
            }
            set {
                this.nacionalidadeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Endereco {
            get {
                return this.enderecoField;
            }
            set {
                this.enderecoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string NumeroPorta {
            get {
                return this.numeroPortaField;
            }
            set {
                this.numeroPortaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string EnderecoComplemento {
            get {
                return this.enderecoComplementoField;
            }
            set {
                this.enderecoComplementoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CEP {
            get {
                return this.cEPField;
            }
            set {
                this.cEPField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Bairro {
            get {
                return this.bairroField;
            }
            set {
                this.bairroField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Cidade {
            get {
                return this.cidadeField;
            }
            set {
                this.cidadeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string UF {
            get {
                return this.ufField;
            }
            set {
                this.ufField = value;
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
        public string CodigoAgencia {
            get {
                return this.codigoAgenciaField;
            }
            set {
                this.codigoAgenciaField = value;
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
        public string ContaCorrente {
            get {
                return this.contaCorrenteField;
            }
            set {
                this.contaCorrenteField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DigitoContaCorrente {
            get {
                return this.digitoContaCorrenteField;
            }
            set {
                this.digitoContaCorrenteField = value;
            }
        }
        
        /// <remarks/>
        public bool FlagContaPoupanca {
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
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class BuscaMotoristaRequest {
        
        private int quantidadeItensPorPaginaField;
        
        private bool quantidadeItensPorPaginaFieldSpecified;
        
        private int numeroPaginaField;
        
        private bool numeroPaginaFieldSpecified;
        
        private string cPFCNPJTransportadorField;
        
        private System.Nullable<int> idMotoristaField;
        
        private bool idMotoristaFieldSpecified;
        
        private string cPFField;
        
        private System.Nullable<bool> ativoField;
        
        private bool ativoFieldSpecified;
        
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
        public string CPFCNPJTransportador {
            get {
                return this.cPFCNPJTransportadorField;
            }
            set {
                this.cPFCNPJTransportadorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> IdMotorista {
            get {
                return this.idMotoristaField;
            }
            set {
                this.idMotoristaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdMotoristaSpecified {
            get {
                return this.idMotoristaFieldSpecified;
            }
            set {
                this.idMotoristaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CPF {
            get {
                return this.cPFField;
            }
            set {
                this.cPFField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> Ativo {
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
    }
}
