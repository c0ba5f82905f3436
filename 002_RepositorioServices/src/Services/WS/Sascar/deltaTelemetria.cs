#pragma warning disable 1591

namespace Services.WS.Sascar {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://webservice.web.integracao.sascar.com.br/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(deltaTelemetriaDataChegada))]
    public partial class deltaTelemetria {
        
        private int consumoCombustivelField;
        
        private bool consumoCombustivelFieldSpecified;
        
        private string dataPosicaoField;
        
        private int distPercorridaAscendenteFxAmarelaField;
        
        private bool distPercorridaAscendenteFxAmarelaFieldSpecified;
        
        private int distPercorridaAscendenteFxMarchaLentaField;
        
        private bool distPercorridaAscendenteFxMarchaLentaFieldSpecified;
        
        private int distPercorridaAscendenteFxPerigoField;
        
        private bool distPercorridaAscendenteFxPerigoFieldSpecified;
        
        private int distPercorridaAscendenteFxTransicField;
        
        private bool distPercorridaAscendenteFxTransicFieldSpecified;
        
        private int distPercorridaAscendenteFxVerdeField;
        
        private bool distPercorridaAscendenteFxVerdeFieldSpecified;
        
        private int distPercorridaAscendenteFxVerde_extField;
        
        private bool distPercorridaAscendenteFxVerde_extFieldSpecified;
        
        private int distPercorridaDescendenteFxAmarelaField;
        
        private bool distPercorridaDescendenteFxAmarelaFieldSpecified;
        
        private int distPercorridaDescendenteFxMarchaLentaField;
        
        private bool distPercorridaDescendenteFxMarchaLentaFieldSpecified;
        
        private int distPercorridaDescendenteFxPerigoField;
        
        private bool distPercorridaDescendenteFxPerigoFieldSpecified;
        
        private int distPercorridaDescendenteFxTransicField;
        
        private bool distPercorridaDescendenteFxTransicFieldSpecified;
        
        private int distPercorridaDescendenteFxVerdeField;
        
        private bool distPercorridaDescendenteFxVerdeFieldSpecified;
        
        private int distPercorridaDescendenteFxVerde_extField;
        
        private bool distPercorridaDescendenteFxVerde_extFieldSpecified;
        
        private int distPercorridaEstavelFxAmarelaField;
        
        private bool distPercorridaEstavelFxAmarelaFieldSpecified;
        
        private int distPercorridaEstavelFxMarchaLentaField;
        
        private bool distPercorridaEstavelFxMarchaLentaFieldSpecified;
        
        private int distPercorridaEstavelFxPerigoField;
        
        private bool distPercorridaEstavelFxPerigoFieldSpecified;
        
        private int distPercorridaEstavelFxTransicField;
        
        private bool distPercorridaEstavelFxTransicFieldSpecified;
        
        private int distPercorridaEstavelFxVerdeField;
        
        private bool distPercorridaEstavelFxVerdeFieldSpecified;
        
        private int distPercorridaEstavelFxVerde_extField;
        
        private bool distPercorridaEstavelFxVerde_extFieldSpecified;
        
        private int distTotalFxAscendenteField;
        
        private bool distTotalFxAscendenteFieldSpecified;
        
        private int distTotalFxDescendenteField;
        
        private bool distTotalFxDescendenteFieldSpecified;
        
        private int distTotalFxEstavelField;
        
        private bool distTotalFxEstavelFieldSpecified;
        
        private int distanciaPercorridaField;
        
        private bool distanciaPercorridaFieldSpecified;
        
        private int distanciaPercorridaEmbreagemAcionadaField;
        
        private bool distanciaPercorridaEmbreagemAcionadaFieldSpecified;
        
        private int distanciaPercorridaFreioAcionadoField;
        
        private bool distanciaPercorridaFreioAcionadoFieldSpecified;
        
        private int horimetroField;
        
        private bool horimetroFieldSpecified;
        
        private int idMotoristaField;
        
        private bool idMotoristaFieldSpecified;
        
        private int idVeiculoField;

        private bool idVeiculoFieldSpecified;
        
        private double latitudeField;
        
        private bool latitudeFieldSpecified;
        
        private int loginMotoristaField;
        
        private bool loginMotoristaFieldSpecified;
        
        private double longitudeField;
        
        private bool longitudeFieldSpecified;
        
        private string nomeMotoristaField;
        
        private string odometroField;
        
        private int pressaoMediaDoOleoDoMotorField;
        
        private bool pressaoMediaDoOleoDoMotorFieldSpecified;
        
        private int pressaoMediaDoSistemaDeFreioAArField;
        
        private bool pressaoMediaDoSistemaDeFreioAArFieldSpecified;
        
        private int rpmMaximoField;
        
        private bool rpmMaximoFieldSpecified;
        
        private int rpmMediaField;
        
        private bool rpmMediaFieldSpecified;
        
        private int temperaturaMediaDoArrefecimentoField;
        
        private bool temperaturaMediaDoArrefecimentoFieldSpecified;
        
        private int temperaturaMediaDoCombustivelField;
        
        private bool temperaturaMediaDoCombustivelFieldSpecified;
        
        private int temperaturaMediaDoOleoDoMotorField;
        
        private bool temperaturaMediaDoOleoDoMotorFieldSpecified;
        
        private int tempoDuracaoAscendenteFxAmarelaField;
        
        private bool tempoDuracaoAscendenteFxAmarelaFieldSpecified;
        
        private int tempoDuracaoAscendenteFxMarchaLentaField;
        
        private bool tempoDuracaoAscendenteFxMarchaLentaFieldSpecified;
        
        private int tempoDuracaoAscendenteFxPerigoField;
        
        private bool tempoDuracaoAscendenteFxPerigoFieldSpecified;
        
        private int tempoDuracaoAscendenteFxTransicField;
        
        private bool tempoDuracaoAscendenteFxTransicFieldSpecified;
        
        private int tempoDuracaoAscendenteFxVerdeField;
        
        private bool tempoDuracaoAscendenteFxVerdeFieldSpecified;
        
        private int tempoDuracaoAscendenteFxVerde_extField;
        
        private bool tempoDuracaoAscendenteFxVerde_extFieldSpecified;
        
        private int tempoDuracaoDescendenteFxAmarelaField;
        
        private bool tempoDuracaoDescendenteFxAmarelaFieldSpecified;
        
        private int tempoDuracaoDescendenteFxMarchaLentaField;
        
        private bool tempoDuracaoDescendenteFxMarchaLentaFieldSpecified;
        
        private int tempoDuracaoDescendenteFxPerigoField;
        
        private bool tempoDuracaoDescendenteFxPerigoFieldSpecified;
        
        private int tempoDuracaoDescendenteFxTransicField;
        
        private bool tempoDuracaoDescendenteFxTransicFieldSpecified;
        
        private int tempoDuracaoDescendenteFxVerdeField;
        
        private bool tempoDuracaoDescendenteFxVerdeFieldSpecified;
        
        private int tempoDuracaoDescendenteFxVerde_extField;
        
        private bool tempoDuracaoDescendenteFxVerde_extFieldSpecified;
        
        private int tempoDuracaoEstavelFxAmarelaField;
        
        private bool tempoDuracaoEstavelFxAmarelaFieldSpecified;
        
        private int tempoDuracaoEstavelFxMarchaLentaField;
        
        private bool tempoDuracaoEstavelFxMarchaLentaFieldSpecified;
        
        private int tempoDuracaoEstavelFxPerigoField;
        
        private bool tempoDuracaoEstavelFxPerigoFieldSpecified;
        
        private int tempoDuracaoEstavelFxTransicField;
        
        private bool tempoDuracaoEstavelFxTransicFieldSpecified;
        
        private int tempoDuracaoEstavelFxVerdeField;
        
        private bool tempoDuracaoEstavelFxVerdeFieldSpecified;
        
        private int tempoDuracaoEstavelFxVerde_extField;
        
        private bool tempoDuracaoEstavelFxVerde_extFieldSpecified;
        
        private int tempoDuracaoFaixaAmarelaField;
        
        private bool tempoDuracaoFaixaAmarelaFieldSpecified;
        
        private int tempoDuracaoFaixaAmarelaComInerciaField;
        
        private bool tempoDuracaoFaixaAmarelaComInerciaFieldSpecified;
        
        private int tempoDuracaoFaixaAmarerlaSemInerciaField;
        
        private bool tempoDuracaoFaixaAmarerlaSemInerciaFieldSpecified;
        
        private int tempoDuracaoFaixaAzulField;
        
        private bool tempoDuracaoFaixaAzulFieldSpecified;
        
        private int tempoDuracaoFaixaDePerigoComInerciaField;
        
        private bool tempoDuracaoFaixaDePerigoComInerciaFieldSpecified;
        
        private int tempoDuracaoFaixaDePerigoSemInerciaField;
        
        private bool tempoDuracaoFaixaDePerigoSemInerciaFieldSpecified;
        
        private int tempoDuracaoFaixaDeTransicaoComInerciaField;
        
        private bool tempoDuracaoFaixaDeTransicaoComInerciaFieldSpecified;
        
        private int tempoDuracaoFaixaDeTransicaoSemInerciaField;
        
        private bool tempoDuracaoFaixaDeTransicaoSemInerciaFieldSpecified;
        
        private int tempoDuracaoFaixaMarchaLentaField;
        
        private bool tempoDuracaoFaixaMarchaLentaFieldSpecified;
        
        private int tempoDuracaoFaixaMarchaLentaComVelocidadeField;
        
        private bool tempoDuracaoFaixaMarchaLentaComVelocidadeFieldSpecified;
        
        private int tempoDuracaoFaixaVerdeField;
        
        private bool tempoDuracaoFaixaVerdeFieldSpecified;
        
        private int tempoDuracaoFaixaVerdeComInerciaField;
        
        private bool tempoDuracaoFaixaVerdeComInerciaFieldSpecified;
        
        private int tempoDuracaoFaixaVerdeEconomicaComInerciaField;
        
        private bool tempoDuracaoFaixaVerdeEconomicaComInerciaFieldSpecified;
        
        private int tempoDuracaoFaixaVerdeEconomicaSemInerciaField;
        
        private bool tempoDuracaoFaixaVerdeEconomicaSemInerciaFieldSpecified;
        
        private int tempoDuracaoFaixaVerdeSemInerciaField;
        
        private bool tempoDuracaoFaixaVerdeSemInerciaFieldSpecified;
        
        private int tempoDuracaoFaixaVermelhaField;
        
        private bool tempoDuracaoFaixaVermelhaFieldSpecified;
        
        private int tempoDuracaoFreioMotorField;
        
        private bool tempoDuracaoFreioMotorFieldSpecified;
        
        private int tempoDuracaoGiroMotorField;
        
        private bool tempoDuracaoGiroMotorFieldSpecified;
        
        private int tempoDuracaoMovimentoField;
        
        private bool tempoDuracaoMovimentoFieldSpecified;
        
        private int tempoDuracaoParadoField;
        
        private bool tempoDuracaoParadoFieldSpecified;
        
        private int tempoDuracaoTotalField;
        
        private bool tempoDuracaoTotalFieldSpecified;
        
        private int tempoTotalComCintoField;
        
        private bool tempoTotalComCintoFieldSpecified;
        
        private int tempoTotalFxAscendenteField;
        
        private bool tempoTotalFxAscendenteFieldSpecified;
        
        private int tempoTotalFxDescendenteField;
        
        private bool tempoTotalFxDescendenteFieldSpecified;
        
        private int tempoTotalFxEstavelField;
        
        private bool tempoTotalFxEstavelFieldSpecified;
        
        private int tensaoMediaDaBateriaField;
        
        private bool tensaoMediaDaBateriaFieldSpecified;
        
        private int tipoDeltaField;
        
        private bool tipoDeltaFieldSpecified;
        
        private int velocidadeMaximaFaixaAmarelaField;
        
        private bool velocidadeMaximaFaixaAmarelaFieldSpecified;
        
        private int velocidadeMediaField;
        
        private bool velocidadeMediaFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int consumoCombustivel {
            get {
                return this.consumoCombustivelField;
            }
            set {
                this.consumoCombustivelField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool consumoCombustivelSpecified {
            get {
                return this.consumoCombustivelFieldSpecified;
            }
            set {
                this.consumoCombustivelFieldSpecified = value;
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
        public int distPercorridaAscendenteFxAmarela {
            get {
                return this.distPercorridaAscendenteFxAmarelaField;
            }
            set {
                this.distPercorridaAscendenteFxAmarelaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool distPercorridaAscendenteFxAmarelaSpecified {
            get {
                return this.distPercorridaAscendenteFxAmarelaFieldSpecified;
            }
            set {
                this.distPercorridaAscendenteFxAmarelaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int distPercorridaAscendenteFxMarchaLenta {
            get {
                return this.distPercorridaAscendenteFxMarchaLentaField;
            }
            set {
                this.distPercorridaAscendenteFxMarchaLentaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool distPercorridaAscendenteFxMarchaLentaSpecified {
            get {
                return this.distPercorridaAscendenteFxMarchaLentaFieldSpecified;
            }
            set {
                this.distPercorridaAscendenteFxMarchaLentaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int distPercorridaAscendenteFxPerigo {
            get {
                return this.distPercorridaAscendenteFxPerigoField;
            }
            set {
                this.distPercorridaAscendenteFxPerigoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool distPercorridaAscendenteFxPerigoSpecified {
            get {
                return this.distPercorridaAscendenteFxPerigoFieldSpecified;
            }
            set {
                this.distPercorridaAscendenteFxPerigoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int distPercorridaAscendenteFxTransic {
            get {
                return this.distPercorridaAscendenteFxTransicField;
            }
            set {
                this.distPercorridaAscendenteFxTransicField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool distPercorridaAscendenteFxTransicSpecified {
            get {
                return this.distPercorridaAscendenteFxTransicFieldSpecified;
            }
            set {
                this.distPercorridaAscendenteFxTransicFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int distPercorridaAscendenteFxVerde {
            get {
                return this.distPercorridaAscendenteFxVerdeField;
            }
            set {
                this.distPercorridaAscendenteFxVerdeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool distPercorridaAscendenteFxVerdeSpecified {
            get {
                return this.distPercorridaAscendenteFxVerdeFieldSpecified;
            }
            set {
                this.distPercorridaAscendenteFxVerdeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int distPercorridaAscendenteFxVerde_ext {
            get {
                return this.distPercorridaAscendenteFxVerde_extField;
            }
            set {
                this.distPercorridaAscendenteFxVerde_extField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool distPercorridaAscendenteFxVerde_extSpecified {
            get {
                return this.distPercorridaAscendenteFxVerde_extFieldSpecified;
            }
            set {
                this.distPercorridaAscendenteFxVerde_extFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int distPercorridaDescendenteFxAmarela {
            get {
                return this.distPercorridaDescendenteFxAmarelaField;
            }
            set {
                this.distPercorridaDescendenteFxAmarelaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool distPercorridaDescendenteFxAmarelaSpecified {
            get {
                return this.distPercorridaDescendenteFxAmarelaFieldSpecified;
            }
            set {
                this.distPercorridaDescendenteFxAmarelaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int distPercorridaDescendenteFxMarchaLenta {
            get {
                return this.distPercorridaDescendenteFxMarchaLentaField;
            }
            set {
                this.distPercorridaDescendenteFxMarchaLentaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool distPercorridaDescendenteFxMarchaLentaSpecified {
            get {
                return this.distPercorridaDescendenteFxMarchaLentaFieldSpecified;
            }
            set {
                this.distPercorridaDescendenteFxMarchaLentaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int distPercorridaDescendenteFxPerigo {
            get {
                return this.distPercorridaDescendenteFxPerigoField;
            }
            set {
                this.distPercorridaDescendenteFxPerigoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool distPercorridaDescendenteFxPerigoSpecified {
            get {
                return this.distPercorridaDescendenteFxPerigoFieldSpecified;
            }
            set {
                this.distPercorridaDescendenteFxPerigoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int distPercorridaDescendenteFxTransic {
            get {
                return this.distPercorridaDescendenteFxTransicField;
            }
            set {
                this.distPercorridaDescendenteFxTransicField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool distPercorridaDescendenteFxTransicSpecified {
            get {
                return this.distPercorridaDescendenteFxTransicFieldSpecified;
            }
            set {
                this.distPercorridaDescendenteFxTransicFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int distPercorridaDescendenteFxVerde {
            get {
                return this.distPercorridaDescendenteFxVerdeField;
            }
            set {
                this.distPercorridaDescendenteFxVerdeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool distPercorridaDescendenteFxVerdeSpecified {
            get {
                return this.distPercorridaDescendenteFxVerdeFieldSpecified;
            }
            set {
                this.distPercorridaDescendenteFxVerdeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int distPercorridaDescendenteFxVerde_ext {
            get {
                return this.distPercorridaDescendenteFxVerde_extField;
            }
            set {
                this.distPercorridaDescendenteFxVerde_extField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool distPercorridaDescendenteFxVerde_extSpecified {
            get {
                return this.distPercorridaDescendenteFxVerde_extFieldSpecified;
            }
            set {
                this.distPercorridaDescendenteFxVerde_extFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int distPercorridaEstavelFxAmarela {
            get {
                return this.distPercorridaEstavelFxAmarelaField;
            }
            set {
                this.distPercorridaEstavelFxAmarelaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool distPercorridaEstavelFxAmarelaSpecified {
            get {
                return this.distPercorridaEstavelFxAmarelaFieldSpecified;
            }
            set {
                this.distPercorridaEstavelFxAmarelaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int distPercorridaEstavelFxMarchaLenta {
            get {
                return this.distPercorridaEstavelFxMarchaLentaField;
            }
            set {
                this.distPercorridaEstavelFxMarchaLentaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool distPercorridaEstavelFxMarchaLentaSpecified {
            get {
                return this.distPercorridaEstavelFxMarchaLentaFieldSpecified;
            }
            set {
                this.distPercorridaEstavelFxMarchaLentaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int distPercorridaEstavelFxPerigo {
            get {
                return this.distPercorridaEstavelFxPerigoField;
            }
            set {
                this.distPercorridaEstavelFxPerigoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool distPercorridaEstavelFxPerigoSpecified {
            get {
                return this.distPercorridaEstavelFxPerigoFieldSpecified;
            }
            set {
                this.distPercorridaEstavelFxPerigoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int distPercorridaEstavelFxTransic {
            get {
                return this.distPercorridaEstavelFxTransicField;
            }
            set {
                this.distPercorridaEstavelFxTransicField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool distPercorridaEstavelFxTransicSpecified {
            get {
                return this.distPercorridaEstavelFxTransicFieldSpecified;
            }
            set {
                this.distPercorridaEstavelFxTransicFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int distPercorridaEstavelFxVerde {
            get {
                return this.distPercorridaEstavelFxVerdeField;
            }
            set {
                this.distPercorridaEstavelFxVerdeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool distPercorridaEstavelFxVerdeSpecified {
            get {
                return this.distPercorridaEstavelFxVerdeFieldSpecified;
            }
            set {
                this.distPercorridaEstavelFxVerdeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int distPercorridaEstavelFxVerde_ext {
            get {
                return this.distPercorridaEstavelFxVerde_extField;
            }
            set {
                this.distPercorridaEstavelFxVerde_extField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool distPercorridaEstavelFxVerde_extSpecified {
            get {
                return this.distPercorridaEstavelFxVerde_extFieldSpecified;
            }
            set {
                this.distPercorridaEstavelFxVerde_extFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int distTotalFxAscendente {
            get {
                return this.distTotalFxAscendenteField;
            }
            set {
                this.distTotalFxAscendenteField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool distTotalFxAscendenteSpecified {
            get {
                return this.distTotalFxAscendenteFieldSpecified;
            }
            set {
                this.distTotalFxAscendenteFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int distTotalFxDescendente {
            get {
                return this.distTotalFxDescendenteField;
            }
            set {
                this.distTotalFxDescendenteField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool distTotalFxDescendenteSpecified {
            get {
                return this.distTotalFxDescendenteFieldSpecified;
            }
            set {
                this.distTotalFxDescendenteFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int distTotalFxEstavel {
            get {
                return this.distTotalFxEstavelField;
            }
            set {
                this.distTotalFxEstavelField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool distTotalFxEstavelSpecified {
            get {
                return this.distTotalFxEstavelFieldSpecified;
            }
            set {
                this.distTotalFxEstavelFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int distanciaPercorrida {
            get {
                return this.distanciaPercorridaField;
            }
            set {
                this.distanciaPercorridaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool distanciaPercorridaSpecified {
            get {
                return this.distanciaPercorridaFieldSpecified;
            }
            set {
                this.distanciaPercorridaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int distanciaPercorridaEmbreagemAcionada {
            get {
                return this.distanciaPercorridaEmbreagemAcionadaField;
            }
            set {
                this.distanciaPercorridaEmbreagemAcionadaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool distanciaPercorridaEmbreagemAcionadaSpecified {
            get {
                return this.distanciaPercorridaEmbreagemAcionadaFieldSpecified;
            }
            set {
                this.distanciaPercorridaEmbreagemAcionadaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int distanciaPercorridaFreioAcionado {
            get {
                return this.distanciaPercorridaFreioAcionadoField;
            }
            set {
                this.distanciaPercorridaFreioAcionadoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool distanciaPercorridaFreioAcionadoSpecified {
            get {
                return this.distanciaPercorridaFreioAcionadoFieldSpecified;
            }
            set {
                this.distanciaPercorridaFreioAcionadoFieldSpecified = value;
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
        public int pressaoMediaDoOleoDoMotor {
            get {
                return this.pressaoMediaDoOleoDoMotorField;
            }
            set {
                this.pressaoMediaDoOleoDoMotorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool pressaoMediaDoOleoDoMotorSpecified {
            get {
                return this.pressaoMediaDoOleoDoMotorFieldSpecified;
            }
            set {
                this.pressaoMediaDoOleoDoMotorFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int pressaoMediaDoSistemaDeFreioAAr {
            get {
                return this.pressaoMediaDoSistemaDeFreioAArField;
            }
            set {
                this.pressaoMediaDoSistemaDeFreioAArField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool pressaoMediaDoSistemaDeFreioAArSpecified {
            get {
                return this.pressaoMediaDoSistemaDeFreioAArFieldSpecified;
            }
            set {
                this.pressaoMediaDoSistemaDeFreioAArFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int rpmMaximo {
            get {
                return this.rpmMaximoField;
            }
            set {
                this.rpmMaximoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool rpmMaximoSpecified {
            get {
                return this.rpmMaximoFieldSpecified;
            }
            set {
                this.rpmMaximoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int rpmMedia {
            get {
                return this.rpmMediaField;
            }
            set {
                this.rpmMediaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool rpmMediaSpecified {
            get {
                return this.rpmMediaFieldSpecified;
            }
            set {
                this.rpmMediaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int temperaturaMediaDoArrefecimento {
            get {
                return this.temperaturaMediaDoArrefecimentoField;
            }
            set {
                this.temperaturaMediaDoArrefecimentoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool temperaturaMediaDoArrefecimentoSpecified {
            get {
                return this.temperaturaMediaDoArrefecimentoFieldSpecified;
            }
            set {
                this.temperaturaMediaDoArrefecimentoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int temperaturaMediaDoCombustivel {
            get {
                return this.temperaturaMediaDoCombustivelField;
            }
            set {
                this.temperaturaMediaDoCombustivelField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool temperaturaMediaDoCombustivelSpecified {
            get {
                return this.temperaturaMediaDoCombustivelFieldSpecified;
            }
            set {
                this.temperaturaMediaDoCombustivelFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int temperaturaMediaDoOleoDoMotor {
            get {
                return this.temperaturaMediaDoOleoDoMotorField;
            }
            set {
                this.temperaturaMediaDoOleoDoMotorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool temperaturaMediaDoOleoDoMotorSpecified {
            get {
                return this.temperaturaMediaDoOleoDoMotorFieldSpecified;
            }
            set {
                this.temperaturaMediaDoOleoDoMotorFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tempoDuracaoAscendenteFxAmarela {
            get {
                return this.tempoDuracaoAscendenteFxAmarelaField;
            }
            set {
                this.tempoDuracaoAscendenteFxAmarelaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tempoDuracaoAscendenteFxAmarelaSpecified {
            get {
                return this.tempoDuracaoAscendenteFxAmarelaFieldSpecified;
            }
            set {
                this.tempoDuracaoAscendenteFxAmarelaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tempoDuracaoAscendenteFxMarchaLenta {
            get {
                return this.tempoDuracaoAscendenteFxMarchaLentaField;
            }
            set {
                this.tempoDuracaoAscendenteFxMarchaLentaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tempoDuracaoAscendenteFxMarchaLentaSpecified {
            get {
                return this.tempoDuracaoAscendenteFxMarchaLentaFieldSpecified;
            }
            set {
                this.tempoDuracaoAscendenteFxMarchaLentaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tempoDuracaoAscendenteFxPerigo {
            get {
                return this.tempoDuracaoAscendenteFxPerigoField;
            }
            set {
                this.tempoDuracaoAscendenteFxPerigoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tempoDuracaoAscendenteFxPerigoSpecified {
            get {
                return this.tempoDuracaoAscendenteFxPerigoFieldSpecified;
            }
            set {
                this.tempoDuracaoAscendenteFxPerigoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tempoDuracaoAscendenteFxTransic {
            get {
                return this.tempoDuracaoAscendenteFxTransicField;
            }
            set {
                this.tempoDuracaoAscendenteFxTransicField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tempoDuracaoAscendenteFxTransicSpecified {
            get {
                return this.tempoDuracaoAscendenteFxTransicFieldSpecified;
            }
            set {
                this.tempoDuracaoAscendenteFxTransicFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tempoDuracaoAscendenteFxVerde {
            get {
                return this.tempoDuracaoAscendenteFxVerdeField;
            }
            set {
                this.tempoDuracaoAscendenteFxVerdeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tempoDuracaoAscendenteFxVerdeSpecified {
            get {
                return this.tempoDuracaoAscendenteFxVerdeFieldSpecified;
            }
            set {
                this.tempoDuracaoAscendenteFxVerdeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tempoDuracaoAscendenteFxVerde_ext {
            get {
                return this.tempoDuracaoAscendenteFxVerde_extField;
            }
            set {
                this.tempoDuracaoAscendenteFxVerde_extField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tempoDuracaoAscendenteFxVerde_extSpecified {
            get {
                return this.tempoDuracaoAscendenteFxVerde_extFieldSpecified;
            }
            set {
                this.tempoDuracaoAscendenteFxVerde_extFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tempoDuracaoDescendenteFxAmarela {
            get {
                return this.tempoDuracaoDescendenteFxAmarelaField;
            }
            set {
                this.tempoDuracaoDescendenteFxAmarelaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tempoDuracaoDescendenteFxAmarelaSpecified {
            get {
                return this.tempoDuracaoDescendenteFxAmarelaFieldSpecified;
            }
            set {
                this.tempoDuracaoDescendenteFxAmarelaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tempoDuracaoDescendenteFxMarchaLenta {
            get {
                return this.tempoDuracaoDescendenteFxMarchaLentaField;
            }
            set {
                this.tempoDuracaoDescendenteFxMarchaLentaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tempoDuracaoDescendenteFxMarchaLentaSpecified {
            get {
                return this.tempoDuracaoDescendenteFxMarchaLentaFieldSpecified;
            }
            set {
                this.tempoDuracaoDescendenteFxMarchaLentaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tempoDuracaoDescendenteFxPerigo {
            get {
                return this.tempoDuracaoDescendenteFxPerigoField;
            }
            set {
                this.tempoDuracaoDescendenteFxPerigoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tempoDuracaoDescendenteFxPerigoSpecified {
            get {
                return this.tempoDuracaoDescendenteFxPerigoFieldSpecified;
            }
            set {
                this.tempoDuracaoDescendenteFxPerigoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tempoDuracaoDescendenteFxTransic {
            get {
                return this.tempoDuracaoDescendenteFxTransicField;
            }
            set {
                this.tempoDuracaoDescendenteFxTransicField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tempoDuracaoDescendenteFxTransicSpecified {
            get {
                return this.tempoDuracaoDescendenteFxTransicFieldSpecified;
            }
            set {
                this.tempoDuracaoDescendenteFxTransicFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tempoDuracaoDescendenteFxVerde {
            get {
                return this.tempoDuracaoDescendenteFxVerdeField;
            }
            set {
                this.tempoDuracaoDescendenteFxVerdeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tempoDuracaoDescendenteFxVerdeSpecified {
            get {
                return this.tempoDuracaoDescendenteFxVerdeFieldSpecified;
            }
            set {
                this.tempoDuracaoDescendenteFxVerdeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tempoDuracaoDescendenteFxVerde_ext {
            get {
                return this.tempoDuracaoDescendenteFxVerde_extField;
            }
            set {
                this.tempoDuracaoDescendenteFxVerde_extField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tempoDuracaoDescendenteFxVerde_extSpecified {
            get {
                return this.tempoDuracaoDescendenteFxVerde_extFieldSpecified;
            }
            set {
                this.tempoDuracaoDescendenteFxVerde_extFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tempoDuracaoEstavelFxAmarela {
            get {
                return this.tempoDuracaoEstavelFxAmarelaField;
            }
            set {
                this.tempoDuracaoEstavelFxAmarelaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tempoDuracaoEstavelFxAmarelaSpecified {
            get {
                return this.tempoDuracaoEstavelFxAmarelaFieldSpecified;
            }
            set {
                this.tempoDuracaoEstavelFxAmarelaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tempoDuracaoEstavelFxMarchaLenta {
            get {
                return this.tempoDuracaoEstavelFxMarchaLentaField;
            }
            set {
                this.tempoDuracaoEstavelFxMarchaLentaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tempoDuracaoEstavelFxMarchaLentaSpecified {
            get {
                return this.tempoDuracaoEstavelFxMarchaLentaFieldSpecified;
            }
            set {
                this.tempoDuracaoEstavelFxMarchaLentaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tempoDuracaoEstavelFxPerigo {
            get {
                return this.tempoDuracaoEstavelFxPerigoField;
            }
            set {
                this.tempoDuracaoEstavelFxPerigoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tempoDuracaoEstavelFxPerigoSpecified {
            get {
                return this.tempoDuracaoEstavelFxPerigoFieldSpecified;
            }
            set {
                this.tempoDuracaoEstavelFxPerigoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tempoDuracaoEstavelFxTransic {
            get {
                return this.tempoDuracaoEstavelFxTransicField;
            }
            set {
                this.tempoDuracaoEstavelFxTransicField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tempoDuracaoEstavelFxTransicSpecified {
            get {
                return this.tempoDuracaoEstavelFxTransicFieldSpecified;
            }
            set {
                this.tempoDuracaoEstavelFxTransicFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tempoDuracaoEstavelFxVerde {
            get {
                return this.tempoDuracaoEstavelFxVerdeField;
            }
            set {
                this.tempoDuracaoEstavelFxVerdeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tempoDuracaoEstavelFxVerdeSpecified {
            get {
                return this.tempoDuracaoEstavelFxVerdeFieldSpecified;
            }
            set {
                this.tempoDuracaoEstavelFxVerdeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tempoDuracaoEstavelFxVerde_ext {
            get {
                return this.tempoDuracaoEstavelFxVerde_extField;
            }
            set {
                this.tempoDuracaoEstavelFxVerde_extField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tempoDuracaoEstavelFxVerde_extSpecified {
            get {
                return this.tempoDuracaoEstavelFxVerde_extFieldSpecified;
            }
            set {
                this.tempoDuracaoEstavelFxVerde_extFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tempoDuracaoFaixaAmarela {
            get {
                return this.tempoDuracaoFaixaAmarelaField;
            }
            set {
                this.tempoDuracaoFaixaAmarelaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tempoDuracaoFaixaAmarelaSpecified {
            get {
                return this.tempoDuracaoFaixaAmarelaFieldSpecified;
            }
            set {
                this.tempoDuracaoFaixaAmarelaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tempoDuracaoFaixaAmarelaComInercia {
            get {
                return this.tempoDuracaoFaixaAmarelaComInerciaField;
            }
            set {
                this.tempoDuracaoFaixaAmarelaComInerciaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tempoDuracaoFaixaAmarelaComInerciaSpecified {
            get {
                return this.tempoDuracaoFaixaAmarelaComInerciaFieldSpecified;
            }
            set {
                this.tempoDuracaoFaixaAmarelaComInerciaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tempoDuracaoFaixaAmarerlaSemInercia {
            get {
                return this.tempoDuracaoFaixaAmarerlaSemInerciaField;
            }
            set {
                this.tempoDuracaoFaixaAmarerlaSemInerciaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tempoDuracaoFaixaAmarerlaSemInerciaSpecified {
            get {
                return this.tempoDuracaoFaixaAmarerlaSemInerciaFieldSpecified;
            }
            set {
                this.tempoDuracaoFaixaAmarerlaSemInerciaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tempoDuracaoFaixaAzul {
            get {
                return this.tempoDuracaoFaixaAzulField;
            }
            set {
                this.tempoDuracaoFaixaAzulField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tempoDuracaoFaixaAzulSpecified {
            get {
                return this.tempoDuracaoFaixaAzulFieldSpecified;
            }
            set {
                this.tempoDuracaoFaixaAzulFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tempoDuracaoFaixaDePerigoComInercia {
            get {
                return this.tempoDuracaoFaixaDePerigoComInerciaField;
            }
            set {
                this.tempoDuracaoFaixaDePerigoComInerciaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tempoDuracaoFaixaDePerigoComInerciaSpecified {
            get {
                return this.tempoDuracaoFaixaDePerigoComInerciaFieldSpecified;
            }
            set {
                this.tempoDuracaoFaixaDePerigoComInerciaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tempoDuracaoFaixaDePerigoSemInercia {
            get {
                return this.tempoDuracaoFaixaDePerigoSemInerciaField;
            }
            set {
                this.tempoDuracaoFaixaDePerigoSemInerciaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tempoDuracaoFaixaDePerigoSemInerciaSpecified {
            get {
                return this.tempoDuracaoFaixaDePerigoSemInerciaFieldSpecified;
            }
            set {
                this.tempoDuracaoFaixaDePerigoSemInerciaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tempoDuracaoFaixaDeTransicaoComInercia {
            get {
                return this.tempoDuracaoFaixaDeTransicaoComInerciaField;
            }
            set {
                this.tempoDuracaoFaixaDeTransicaoComInerciaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tempoDuracaoFaixaDeTransicaoComInerciaSpecified {
            get {
                return this.tempoDuracaoFaixaDeTransicaoComInerciaFieldSpecified;
            }
            set {
                this.tempoDuracaoFaixaDeTransicaoComInerciaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tempoDuracaoFaixaDeTransicaoSemInercia {
            get {
                return this.tempoDuracaoFaixaDeTransicaoSemInerciaField;
            }
            set {
                this.tempoDuracaoFaixaDeTransicaoSemInerciaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tempoDuracaoFaixaDeTransicaoSemInerciaSpecified {
            get {
                return this.tempoDuracaoFaixaDeTransicaoSemInerciaFieldSpecified;
            }
            set {
                this.tempoDuracaoFaixaDeTransicaoSemInerciaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tempoDuracaoFaixaMarchaLenta {
            get {
                return this.tempoDuracaoFaixaMarchaLentaField;
            }
            set {
                this.tempoDuracaoFaixaMarchaLentaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tempoDuracaoFaixaMarchaLentaSpecified {
            get {
                return this.tempoDuracaoFaixaMarchaLentaFieldSpecified;
            }
            set {
                this.tempoDuracaoFaixaMarchaLentaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tempoDuracaoFaixaMarchaLentaComVelocidade {
            get {
                return this.tempoDuracaoFaixaMarchaLentaComVelocidadeField;
            }
            set {
                this.tempoDuracaoFaixaMarchaLentaComVelocidadeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tempoDuracaoFaixaMarchaLentaComVelocidadeSpecified {
            get {
                return this.tempoDuracaoFaixaMarchaLentaComVelocidadeFieldSpecified;
            }
            set {
                this.tempoDuracaoFaixaMarchaLentaComVelocidadeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tempoDuracaoFaixaVerde {
            get {
                return this.tempoDuracaoFaixaVerdeField;
            }
            set {
                this.tempoDuracaoFaixaVerdeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tempoDuracaoFaixaVerdeSpecified {
            get {
                return this.tempoDuracaoFaixaVerdeFieldSpecified;
            }
            set {
                this.tempoDuracaoFaixaVerdeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tempoDuracaoFaixaVerdeComInercia {
            get {
                return this.tempoDuracaoFaixaVerdeComInerciaField;
            }
            set {
                this.tempoDuracaoFaixaVerdeComInerciaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tempoDuracaoFaixaVerdeComInerciaSpecified {
            get {
                return this.tempoDuracaoFaixaVerdeComInerciaFieldSpecified;
            }
            set {
                this.tempoDuracaoFaixaVerdeComInerciaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tempoDuracaoFaixaVerdeEconomicaComInercia {
            get {
                return this.tempoDuracaoFaixaVerdeEconomicaComInerciaField;
            }
            set {
                this.tempoDuracaoFaixaVerdeEconomicaComInerciaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tempoDuracaoFaixaVerdeEconomicaComInerciaSpecified {
            get {
                return this.tempoDuracaoFaixaVerdeEconomicaComInerciaFieldSpecified;
            }
            set {
                this.tempoDuracaoFaixaVerdeEconomicaComInerciaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tempoDuracaoFaixaVerdeEconomicaSemInercia {
            get {
                return this.tempoDuracaoFaixaVerdeEconomicaSemInerciaField;
            }
            set {
                this.tempoDuracaoFaixaVerdeEconomicaSemInerciaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tempoDuracaoFaixaVerdeEconomicaSemInerciaSpecified {
            get {
                return this.tempoDuracaoFaixaVerdeEconomicaSemInerciaFieldSpecified;
            }
            set {
                this.tempoDuracaoFaixaVerdeEconomicaSemInerciaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tempoDuracaoFaixaVerdeSemInercia {
            get {
                return this.tempoDuracaoFaixaVerdeSemInerciaField;
            }
            set {
                this.tempoDuracaoFaixaVerdeSemInerciaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tempoDuracaoFaixaVerdeSemInerciaSpecified {
            get {
                return this.tempoDuracaoFaixaVerdeSemInerciaFieldSpecified;
            }
            set {
                this.tempoDuracaoFaixaVerdeSemInerciaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tempoDuracaoFaixaVermelha {
            get {
                return this.tempoDuracaoFaixaVermelhaField;
            }
            set {
                this.tempoDuracaoFaixaVermelhaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tempoDuracaoFaixaVermelhaSpecified {
            get {
                return this.tempoDuracaoFaixaVermelhaFieldSpecified;
            }
            set {
                this.tempoDuracaoFaixaVermelhaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tempoDuracaoFreioMotor {
            get {
                return this.tempoDuracaoFreioMotorField;
            }
            set {
                this.tempoDuracaoFreioMotorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tempoDuracaoFreioMotorSpecified {
            get {
                return this.tempoDuracaoFreioMotorFieldSpecified;
            }
            set {
                this.tempoDuracaoFreioMotorFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tempoDuracaoGiroMotor {
            get {
                return this.tempoDuracaoGiroMotorField;
            }
            set {
                this.tempoDuracaoGiroMotorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tempoDuracaoGiroMotorSpecified {
            get {
                return this.tempoDuracaoGiroMotorFieldSpecified;
            }
            set {
                this.tempoDuracaoGiroMotorFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tempoDuracaoMovimento {
            get {
                return this.tempoDuracaoMovimentoField;
            }
            set {
                this.tempoDuracaoMovimentoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tempoDuracaoMovimentoSpecified {
            get {
                return this.tempoDuracaoMovimentoFieldSpecified;
            }
            set {
                this.tempoDuracaoMovimentoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tempoDuracaoParado {
            get {
                return this.tempoDuracaoParadoField;
            }
            set {
                this.tempoDuracaoParadoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tempoDuracaoParadoSpecified {
            get {
                return this.tempoDuracaoParadoFieldSpecified;
            }
            set {
                this.tempoDuracaoParadoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tempoDuracaoTotal {
            get {
                return this.tempoDuracaoTotalField;
            }
            set {
                this.tempoDuracaoTotalField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tempoDuracaoTotalSpecified {
            get {
                return this.tempoDuracaoTotalFieldSpecified;
            }
            set {
                this.tempoDuracaoTotalFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tempoTotalComCinto {
            get {
                return this.tempoTotalComCintoField;
            }
            set {
                this.tempoTotalComCintoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tempoTotalComCintoSpecified {
            get {
                return this.tempoTotalComCintoFieldSpecified;
            }
            set {
                this.tempoTotalComCintoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tempoTotalFxAscendente {
            get {
                return this.tempoTotalFxAscendenteField;
            }
            set {
                this.tempoTotalFxAscendenteField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tempoTotalFxAscendenteSpecified {
            get {
                return this.tempoTotalFxAscendenteFieldSpecified;
            }
            set {
                this.tempoTotalFxAscendenteFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tempoTotalFxDescendente {
            get {
                return this.tempoTotalFxDescendenteField;
            }
            set {
                this.tempoTotalFxDescendenteField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tempoTotalFxDescendenteSpecified {
            get {
                return this.tempoTotalFxDescendenteFieldSpecified;
            }
            set {
                this.tempoTotalFxDescendenteFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tempoTotalFxEstavel {
            get {
                return this.tempoTotalFxEstavelField;
            }
            set {
                this.tempoTotalFxEstavelField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tempoTotalFxEstavelSpecified {
            get {
                return this.tempoTotalFxEstavelFieldSpecified;
            }
            set {
                this.tempoTotalFxEstavelFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tensaoMediaDaBateria {
            get {
                return this.tensaoMediaDaBateriaField;
            }
            set {
                this.tensaoMediaDaBateriaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tensaoMediaDaBateriaSpecified {
            get {
                return this.tensaoMediaDaBateriaFieldSpecified;
            }
            set {
                this.tensaoMediaDaBateriaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tipoDelta {
            get {
                return this.tipoDeltaField;
            }
            set {
                this.tipoDeltaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tipoDeltaSpecified {
            get {
                return this.tipoDeltaFieldSpecified;
            }
            set {
                this.tipoDeltaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int velocidadeMaximaFaixaAmarela {
            get {
                return this.velocidadeMaximaFaixaAmarelaField;
            }
            set {
                this.velocidadeMaximaFaixaAmarelaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool velocidadeMaximaFaixaAmarelaSpecified {
            get {
                return this.velocidadeMaximaFaixaAmarelaFieldSpecified;
            }
            set {
                this.velocidadeMaximaFaixaAmarelaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int velocidadeMedia {
            get {
                return this.velocidadeMediaField;
            }
            set {
                this.velocidadeMediaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool velocidadeMediaSpecified {
            get {
                return this.velocidadeMediaFieldSpecified;
            }
            set {
                this.velocidadeMediaFieldSpecified = value;
            }
        }
    }
}

#pragma warning restore 1591
