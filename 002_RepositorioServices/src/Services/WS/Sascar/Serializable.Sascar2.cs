namespace Services.WS.Sascar {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://webservice.web.integracao.sascar.com.br/")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class macroTd50Tmcd {
        
        private int idMacroTd50TmcdField;

        private bool idMacroTd50TmcdFieldSpecified;

        private int idVeiculoField;

        private bool idVeiculoFieldSpecified;

        private string layoutField;

        private string layoutDetalhadoField;

        private string nomeField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int idMacroTd50Tmcd {
            get {
                return this.idMacroTd50TmcdField;
            }
            set {
                this.idMacroTd50TmcdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool idMacroTd50TmcdSpecified {
            get {
                return this.idMacroTd50TmcdFieldSpecified;
            }
            set {
                this.idMacroTd50TmcdFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int idVeiculo {
            get {
                return this.idVeiculoField;
            }
            set {
                this.idVeiculoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool idVeiculoSpecified {
            get {
                return this.idVeiculoFieldSpecified;
            }
            set {
                this.idVeiculoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string layout {
            get {
                return this.layoutField;
            }
            set {
                this.layoutField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string layoutDetalhado {
            get {
                return this.layoutDetalhadoField;
            }
            set {
                this.layoutDetalhadoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string nome {
            get {
                return this.nomeField;
            }
            set {
                this.nomeField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://webservice.web.integracao.sascar.com.br/")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class pacoteLocalizacao {
        
        private System.DateTime dataPacoteField;
        
        private bool dataPacoteFieldSpecified;
        
        private int direcaoField;
        
        private bool direcaoFieldSpecified;
        
        private int gpsField;
        
        private bool gpsFieldSpecified;
        
        private int idVeiculoField;
        
        private bool idVeiculoFieldSpecified;
        
        private int ignicaoField;
        
        private bool ignicaoFieldSpecified;
        
        private double latitudeField;
        
        private bool latitudeFieldSpecified;
        
        private double longitudeField;
        
        private bool longitudeFieldSpecified;
        
        private int velocidadeField;
        
        private bool velocidadeFieldSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.DateTime dataPacote {
            get {
                return this.dataPacoteField;
            }
            set {
                this.dataPacoteField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dataPacoteSpecified {
            get {
                return this.dataPacoteFieldSpecified;
            }
            set {
                this.dataPacoteFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int direcao {
            get {
                return this.direcaoField;
            }
            set {
                this.direcaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool direcaoSpecified {
            get {
                return this.direcaoFieldSpecified;
            }
            set {
                this.direcaoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int gps {
            get {
                return this.gpsField;
            }
            set {
                this.gpsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool gpsSpecified {
            get {
                return this.gpsFieldSpecified;
            }
            set {
                this.gpsFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int idVeiculo {
            get {
                return this.idVeiculoField;
            }
            set {
                this.idVeiculoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool idVeiculoSpecified {
            get {
                return this.idVeiculoFieldSpecified;
            }
            set {
                this.idVeiculoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int ignicao {
            get {
                return this.ignicaoField;
            }
            set {
                this.ignicaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ignicaoSpecified {
            get {
                return this.ignicaoFieldSpecified;
            }
            set {
                this.ignicaoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double latitude {
            get {
                return this.latitudeField;
            }
            set {
                this.latitudeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool latitudeSpecified {
            get {
                return this.latitudeFieldSpecified;
            }
            set {
                this.latitudeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double longitude {
            get {
                return this.longitudeField;
            }
            set {
                this.longitudeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool longitudeSpecified {
            get {
                return this.longitudeFieldSpecified;
            }
            set {
                this.longitudeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int velocidade {
            get {
                return this.velocidadeField;
            }
            set {
                this.velocidadeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool velocidadeSpecified {
            get {
                return this.velocidadeFieldSpecified;
            }
            set {
                this.velocidadeFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(eventoTelemetriaDataChegada))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://webservice.web.integracao.sascar.com.br/")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class eventoTelemetria {
        
        private double aceleracaoLateralForcaGField;
        
        private bool aceleracaoLateralForcaGFieldSpecified;
        
        private string dataPosicaoField;
        
        private string direcaoForcaGField;
        
        private int horimetroField;
        
        private bool horimetroFieldSpecified;
        
        private int idEventoField;
        
        private bool idEventoFieldSpecified;
        
        private int idMotoristaField;
        
        private bool idMotoristaFieldSpecified;
        
        private int idVeiculoField;
        
        private bool idVeiculoFieldSpecified;
        
        private double latitudeField;
        
        private bool latitudeFieldSpecified;
        
        private double limiteMovLateralForcaGField;
        
        private bool limiteMovLateralForcaGFieldSpecified;
        
        private int loginMotoristaField;
        
        private bool loginMotoristaFieldSpecified;
        
        private double longitudeField;
        
        private bool longitudeFieldSpecified;
        
        private string nomeMotoristaField;
        
        private string odometroField;
        
        private int tempoDuracaoField;
        
        private bool tempoDuracaoFieldSpecified;
        
        private int valorConfiguradoField;
        
        private bool valorConfiguradoFieldSpecified;
        
        private int valorVioladoFreioArField;
        
        private bool valorVioladoFreioArFieldSpecified;
        
        private int velocidadeMaximaEventoField;
        
        private bool velocidadeMaximaEventoFieldSpecified;
        
        private int velocidadeReferenciaField;
        
        private bool velocidadeReferenciaFieldSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double aceleracaoLateralForcaG {
            get {
                return this.aceleracaoLateralForcaGField;
            }
            set {
                this.aceleracaoLateralForcaGField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool aceleracaoLateralForcaGSpecified {
            get {
                return this.aceleracaoLateralForcaGFieldSpecified;
            }
            set {
                this.aceleracaoLateralForcaGFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dataPosicao {
            get {
                return this.dataPosicaoField;
            }
            set {
                this.dataPosicaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string direcaoForcaG {
            get {
                return this.direcaoForcaGField;
            }
            set {
                this.direcaoForcaGField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int horimetro {
            get {
                return this.horimetroField;
            }
            set {
                this.horimetroField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool horimetroSpecified {
            get {
                return this.horimetroFieldSpecified;
            }
            set {
                this.horimetroFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int idEvento {
            get {
                return this.idEventoField;
            }
            set {
                this.idEventoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool idEventoSpecified {
            get {
                return this.idEventoFieldSpecified;
            }
            set {
                this.idEventoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int idMotorista {
            get {
                return this.idMotoristaField;
            }
            set {
                this.idMotoristaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool idMotoristaSpecified {
            get {
                return this.idMotoristaFieldSpecified;
            }
            set {
                this.idMotoristaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int idVeiculo {
            get {
                return this.idVeiculoField;
            }
            set {
                this.idVeiculoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool idVeiculoSpecified {
            get {
                return this.idVeiculoFieldSpecified;
            }
            set {
                this.idVeiculoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double latitude {
            get {
                return this.latitudeField;
            }
            set {
                this.latitudeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool latitudeSpecified {
            get {
                return this.latitudeFieldSpecified;
            }
            set {
                this.latitudeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double limiteMovLateralForcaG {
            get {
                return this.limiteMovLateralForcaGField;
            }
            set {
                this.limiteMovLateralForcaGField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool limiteMovLateralForcaGSpecified {
            get {
                return this.limiteMovLateralForcaGFieldSpecified;
            }
            set {
                this.limiteMovLateralForcaGFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int loginMotorista {
            get {
                return this.loginMotoristaField;
            }
            set {
                this.loginMotoristaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool loginMotoristaSpecified {
            get {
                return this.loginMotoristaFieldSpecified;
            }
            set {
                this.loginMotoristaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double longitude {
            get {
                return this.longitudeField;
            }
            set {
                this.longitudeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool longitudeSpecified {
            get {
                return this.longitudeFieldSpecified;
            }
            set {
                this.longitudeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string nomeMotorista {
            get {
                return this.nomeMotoristaField;
            }
            set {
                this.nomeMotoristaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string odometro {
            get {
                return this.odometroField;
            }
            set {
                this.odometroField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tempoDuracao {
            get {
                return this.tempoDuracaoField;
            }
            set {
                this.tempoDuracaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tempoDuracaoSpecified {
            get {
                return this.tempoDuracaoFieldSpecified;
            }
            set {
                this.tempoDuracaoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int valorConfigurado {
            get {
                return this.valorConfiguradoField;
            }
            set {
                this.valorConfiguradoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool valorConfiguradoSpecified {
            get {
                return this.valorConfiguradoFieldSpecified;
            }
            set {
                this.valorConfiguradoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int valorVioladoFreioAr {
            get {
                return this.valorVioladoFreioArField;
            }
            set {
                this.valorVioladoFreioArField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool valorVioladoFreioArSpecified {
            get {
                return this.valorVioladoFreioArFieldSpecified;
            }
            set {
                this.valorVioladoFreioArFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int velocidadeMaximaEvento {
            get {
                return this.velocidadeMaximaEventoField;
            }
            set {
                this.velocidadeMaximaEventoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool velocidadeMaximaEventoSpecified {
            get {
                return this.velocidadeMaximaEventoFieldSpecified;
            }
            set {
                this.velocidadeMaximaEventoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int velocidadeReferencia {
            get {
                return this.velocidadeReferenciaField;
            }
            set {
                this.velocidadeReferenciaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool velocidadeReferenciaSpecified {
            get {
                return this.velocidadeReferenciaFieldSpecified;
            }
            set {
                this.velocidadeReferenciaFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://webservice.web.integracao.sascar.com.br/")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class eventoTelemetriaDataChegada : eventoTelemetria {
        
        private string dataChegadaField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dataChegada {
            get {
                return this.dataChegadaField;
            }
            set {
                this.dataChegadaField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://webservice.web.integracao.sascar.com.br/")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class evento {
        
        private int codigoField;
        
        private bool codigoFieldSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int codigo {
            get {
                return this.codigoField;
            }
            set {
                this.codigoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool codigoSpecified {
            get {
                return this.codigoFieldSpecified;
            }
            set {
                this.codigoFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://webservice.web.integracao.sascar.com.br/")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class eventoSequenciamento {
        
        private int idEventoField;
        
        private bool idEventoFieldSpecified;
        
        private int tempoField;
        
        private bool tempoFieldSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int idEvento {
            get {
                return this.idEventoField;
            }
            set {
                this.idEventoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool idEventoSpecified {
            get {
                return this.idEventoFieldSpecified;
            }
            set {
                this.idEventoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tempo {
            get {
                return this.tempoField;
            }
            set {
                this.tempoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tempoSpecified {
            get {
                return this.tempoFieldSpecified;
            }
            set {
                this.tempoFieldSpecified = value;
            }
        }
    }
}
