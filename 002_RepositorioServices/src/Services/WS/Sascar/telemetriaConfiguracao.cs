namespace Services.WS.Sascar {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://webservice.web.integracao.sascar.com.br/")]
    public partial class telemetriaConfiguracao {
        
        private int arrancadaBruscaSensibilidadeInfracaoField;
        
        private bool arrancadaBruscaSensibilidadeInfracaoFieldSpecified;
        
        private int banguelaSensibilidadeInfracaoField;
        
        private bool banguelaSensibilidadeInfracaoFieldSpecified;
        
        private int banguelaVelocidadeMinimaField;
        
        private bool banguelaVelocidadeMinimaFieldSpecified;
        
        private int buzzerEstadoEventoField;
        
        private bool buzzerEstadoEventoFieldSpecified;
        
        private int defeitoAlternadorSensibilidadeInfracaoField;
        
        private bool defeitoAlternadorSensibilidadeInfracaoFieldSpecified;
        
        private float defeitoAlternadorTensaoMaximaField;
        
        private bool defeitoAlternadorTensaoMaximaFieldSpecified;
        
        private float defeitoAlternadorTensaoMinimaField;
        
        private bool defeitoAlternadorTensaoMinimaFieldSpecified;
        
        private int defeitoAlternadorTensaoNormalOperacaoField;
        
        private bool defeitoAlternadorTensaoNormalOperacaoFieldSpecified;
        
        private int excessoTempoParadoSensibilidadeInfracaoField;
        
        private bool excessoTempoParadoSensibilidadeInfracaoFieldSpecified;
        
        private int excessoVelocidadeMaximaRodoviarioComChuvaField;
        
        private bool excessoVelocidadeMaximaRodoviarioComChuvaFieldSpecified;
        
        private int excessoVelocidadeMaximaRodoviarioSemChuvaField;
        
        private bool excessoVelocidadeMaximaRodoviarioSemChuvaFieldSpecified;
        
        private int excessoVelocidadeMaximaTrechoUrbanoComChuvaField;
        
        private bool excessoVelocidadeMaximaTrechoUrbanoComChuvaFieldSpecified;
        
        private int excessoVelocidadeMaximaTrechoUrbanoSemChuvaField;
        
        private bool excessoVelocidadeMaximaTrechoUrbanoSemChuvaFieldSpecified;
        
        private int excessoVelocidadeSensibilidadeInfracaoField;
        
        private bool excessoVelocidadeSensibilidadeInfracaoFieldSpecified;
        
        private int faixaAzulLimitSuperiorField;
        
        private bool faixaAzulLimitSuperiorFieldSpecified;
        
        private int faixaAzulLimiteInferiorField;
        
        private bool faixaAzulLimiteInferiorFieldSpecified;
        
        private int faixaVerdeLimiteInferiorField;
        
        private bool faixaVerdeLimiteInferiorFieldSpecified;
        
        private int faixaVerdeLimiteSuperiorField;
        
        private bool faixaVerdeLimiteSuperiorFieldSpecified;
        
        private int faixaVermelhaLimiteField;
        
        private bool faixaVermelhaLimiteFieldSpecified;
        
        private int fimChuvaSensibilidadeInfracaoField;
        
        private bool fimChuvaSensibilidadeInfracaoFieldSpecified;
        
        private int freadaBruscaSensibilidadeInfracaoField;
        
        private bool freadaBruscaSensibilidadeInfracaoFieldSpecified;
        
        private bool freadaPeFreioField;
        
        private bool freadaPeFreioFieldSpecified;
        
        private int freadaVelocidadeMinimaField;
        
        private bool freadaVelocidadeMinimaFieldSpecified;
        
        private int ignicaoExessivaSensibilidadeInfracaoField;
        
        private bool ignicaoExessivaSensibilidadeInfracaoFieldSpecified;
        
        private int inicioChuvaSensibilidadeInfracaoField;
        
        private bool inicioChuvaSensibilidadeInfracaoFieldSpecified;
        
        private int marchaLentaExessivaSensibilidadeInfracaoField;
        
        private bool marchaLentaExessivaSensibilidadeInfracaoFieldSpecified;
        
        private int peEmbreagemSensibilidadeInfracaoField;
        
        private bool peEmbreagemSensibilidadeInfracaoFieldSpecified;
        
        private int pressaoOleoSensibilidadeInfracaoField;
        
        private bool pressaoOleoSensibilidadeInfracaoFieldSpecified;
        
        private int rotacaoSensibilidadeInfracaoField;
        
        private bool rotacaoSensibilidadeInfracaoFieldSpecified;
        
        private string tipoVeiculoField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int arrancadaBruscaSensibilidadeInfracao {
            get {
                return this.arrancadaBruscaSensibilidadeInfracaoField;
            }
            set {
                this.arrancadaBruscaSensibilidadeInfracaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool arrancadaBruscaSensibilidadeInfracaoSpecified {
            get {
                return this.arrancadaBruscaSensibilidadeInfracaoFieldSpecified;
            }
            set {
                this.arrancadaBruscaSensibilidadeInfracaoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int banguelaSensibilidadeInfracao {
            get {
                return this.banguelaSensibilidadeInfracaoField;
            }
            set {
                this.banguelaSensibilidadeInfracaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool banguelaSensibilidadeInfracaoSpecified {
            get {
                return this.banguelaSensibilidadeInfracaoFieldSpecified;
            }
            set {
                this.banguelaSensibilidadeInfracaoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int banguelaVelocidadeMinima {
            get {
                return this.banguelaVelocidadeMinimaField;
            }
            set {
                this.banguelaVelocidadeMinimaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool banguelaVelocidadeMinimaSpecified {
            get {
                return this.banguelaVelocidadeMinimaFieldSpecified;
            }
            set {
                this.banguelaVelocidadeMinimaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int buzzerEstadoEvento {
            get {
                return this.buzzerEstadoEventoField;
            }
            set {
                this.buzzerEstadoEventoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool buzzerEstadoEventoSpecified {
            get {
                return this.buzzerEstadoEventoFieldSpecified;
            }
            set {
                this.buzzerEstadoEventoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int defeitoAlternadorSensibilidadeInfracao {
            get {
                return this.defeitoAlternadorSensibilidadeInfracaoField;
            }
            set {
                this.defeitoAlternadorSensibilidadeInfracaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool defeitoAlternadorSensibilidadeInfracaoSpecified {
            get {
                return this.defeitoAlternadorSensibilidadeInfracaoFieldSpecified;
            }
            set {
                this.defeitoAlternadorSensibilidadeInfracaoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public float defeitoAlternadorTensaoMaxima {
            get {
                return this.defeitoAlternadorTensaoMaximaField;
            }
            set {
                this.defeitoAlternadorTensaoMaximaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool defeitoAlternadorTensaoMaximaSpecified {
            get {
                return this.defeitoAlternadorTensaoMaximaFieldSpecified;
            }
            set {
                this.defeitoAlternadorTensaoMaximaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public float defeitoAlternadorTensaoMinima {
            get {
                return this.defeitoAlternadorTensaoMinimaField;
            }
            set {
                this.defeitoAlternadorTensaoMinimaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool defeitoAlternadorTensaoMinimaSpecified {
            get {
                return this.defeitoAlternadorTensaoMinimaFieldSpecified;
            }
            set {
                this.defeitoAlternadorTensaoMinimaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int defeitoAlternadorTensaoNormalOperacao {
            get {
                return this.defeitoAlternadorTensaoNormalOperacaoField;
            }
            set {
                this.defeitoAlternadorTensaoNormalOperacaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool defeitoAlternadorTensaoNormalOperacaoSpecified {
            get {
                return this.defeitoAlternadorTensaoNormalOperacaoFieldSpecified;
            }
            set {
                this.defeitoAlternadorTensaoNormalOperacaoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int excessoTempoParadoSensibilidadeInfracao {
            get {
                return this.excessoTempoParadoSensibilidadeInfracaoField;
            }
            set {
                this.excessoTempoParadoSensibilidadeInfracaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool excessoTempoParadoSensibilidadeInfracaoSpecified {
            get {
                return this.excessoTempoParadoSensibilidadeInfracaoFieldSpecified;
            }
            set {
                this.excessoTempoParadoSensibilidadeInfracaoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int excessoVelocidadeMaximaRodoviarioComChuva {
            get {
                return this.excessoVelocidadeMaximaRodoviarioComChuvaField;
            }
            set {
                this.excessoVelocidadeMaximaRodoviarioComChuvaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool excessoVelocidadeMaximaRodoviarioComChuvaSpecified {
            get {
                return this.excessoVelocidadeMaximaRodoviarioComChuvaFieldSpecified;
            }
            set {
                this.excessoVelocidadeMaximaRodoviarioComChuvaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int excessoVelocidadeMaximaRodoviarioSemChuva {
            get {
                return this.excessoVelocidadeMaximaRodoviarioSemChuvaField;
            }
            set {
                this.excessoVelocidadeMaximaRodoviarioSemChuvaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool excessoVelocidadeMaximaRodoviarioSemChuvaSpecified {
            get {
                return this.excessoVelocidadeMaximaRodoviarioSemChuvaFieldSpecified;
            }
            set {
                this.excessoVelocidadeMaximaRodoviarioSemChuvaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int excessoVelocidadeMaximaTrechoUrbanoComChuva {
            get {
                return this.excessoVelocidadeMaximaTrechoUrbanoComChuvaField;
            }
            set {
                this.excessoVelocidadeMaximaTrechoUrbanoComChuvaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool excessoVelocidadeMaximaTrechoUrbanoComChuvaSpecified {
            get {
                return this.excessoVelocidadeMaximaTrechoUrbanoComChuvaFieldSpecified;
            }
            set {
                this.excessoVelocidadeMaximaTrechoUrbanoComChuvaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int excessoVelocidadeMaximaTrechoUrbanoSemChuva {
            get {
                return this.excessoVelocidadeMaximaTrechoUrbanoSemChuvaField;
            }
            set {
                this.excessoVelocidadeMaximaTrechoUrbanoSemChuvaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool excessoVelocidadeMaximaTrechoUrbanoSemChuvaSpecified {
            get {
                return this.excessoVelocidadeMaximaTrechoUrbanoSemChuvaFieldSpecified;
            }
            set {
                this.excessoVelocidadeMaximaTrechoUrbanoSemChuvaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int excessoVelocidadeSensibilidadeInfracao {
            get {
                return this.excessoVelocidadeSensibilidadeInfracaoField;
            }
            set {
                this.excessoVelocidadeSensibilidadeInfracaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool excessoVelocidadeSensibilidadeInfracaoSpecified {
            get {
                return this.excessoVelocidadeSensibilidadeInfracaoFieldSpecified;
            }
            set {
                this.excessoVelocidadeSensibilidadeInfracaoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int faixaAzulLimitSuperior {
            get {
                return this.faixaAzulLimitSuperiorField;
            }
            set {
                this.faixaAzulLimitSuperiorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool faixaAzulLimitSuperiorSpecified {
            get {
                return this.faixaAzulLimitSuperiorFieldSpecified;
            }
            set {
                this.faixaAzulLimitSuperiorFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int faixaAzulLimiteInferior {
            get {
                return this.faixaAzulLimiteInferiorField;
            }
            set {
                this.faixaAzulLimiteInferiorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool faixaAzulLimiteInferiorSpecified {
            get {
                return this.faixaAzulLimiteInferiorFieldSpecified;
            }
            set {
                this.faixaAzulLimiteInferiorFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int faixaVerdeLimiteInferior {
            get {
                return this.faixaVerdeLimiteInferiorField;
            }
            set {
                this.faixaVerdeLimiteInferiorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool faixaVerdeLimiteInferiorSpecified {
            get {
                return this.faixaVerdeLimiteInferiorFieldSpecified;
            }
            set {
                this.faixaVerdeLimiteInferiorFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int faixaVerdeLimiteSuperior {
            get {
                return this.faixaVerdeLimiteSuperiorField;
            }
            set {
                this.faixaVerdeLimiteSuperiorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool faixaVerdeLimiteSuperiorSpecified {
            get {
                return this.faixaVerdeLimiteSuperiorFieldSpecified;
            }
            set {
                this.faixaVerdeLimiteSuperiorFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int faixaVermelhaLimite {
            get {
                return this.faixaVermelhaLimiteField;
            }
            set {
                this.faixaVermelhaLimiteField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool faixaVermelhaLimiteSpecified {
            get {
                return this.faixaVermelhaLimiteFieldSpecified;
            }
            set {
                this.faixaVermelhaLimiteFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int fimChuvaSensibilidadeInfracao {
            get {
                return this.fimChuvaSensibilidadeInfracaoField;
            }
            set {
                this.fimChuvaSensibilidadeInfracaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool fimChuvaSensibilidadeInfracaoSpecified {
            get {
                return this.fimChuvaSensibilidadeInfracaoFieldSpecified;
            }
            set {
                this.fimChuvaSensibilidadeInfracaoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int freadaBruscaSensibilidadeInfracao {
            get {
                return this.freadaBruscaSensibilidadeInfracaoField;
            }
            set {
                this.freadaBruscaSensibilidadeInfracaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool freadaBruscaSensibilidadeInfracaoSpecified {
            get {
                return this.freadaBruscaSensibilidadeInfracaoFieldSpecified;
            }
            set {
                this.freadaBruscaSensibilidadeInfracaoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool freadaPeFreio {
            get {
                return this.freadaPeFreioField;
            }
            set {
                this.freadaPeFreioField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool freadaPeFreioSpecified {
            get {
                return this.freadaPeFreioFieldSpecified;
            }
            set {
                this.freadaPeFreioFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int freadaVelocidadeMinima {
            get {
                return this.freadaVelocidadeMinimaField;
            }
            set {
                this.freadaVelocidadeMinimaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool freadaVelocidadeMinimaSpecified {
            get {
                return this.freadaVelocidadeMinimaFieldSpecified;
            }
            set {
                this.freadaVelocidadeMinimaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int ignicaoExessivaSensibilidadeInfracao {
            get {
                return this.ignicaoExessivaSensibilidadeInfracaoField;
            }
            set {
                this.ignicaoExessivaSensibilidadeInfracaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ignicaoExessivaSensibilidadeInfracaoSpecified {
            get {
                return this.ignicaoExessivaSensibilidadeInfracaoFieldSpecified;
            }
            set {
                this.ignicaoExessivaSensibilidadeInfracaoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int inicioChuvaSensibilidadeInfracao {
            get {
                return this.inicioChuvaSensibilidadeInfracaoField;
            }
            set {
                this.inicioChuvaSensibilidadeInfracaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool inicioChuvaSensibilidadeInfracaoSpecified {
            get {
                return this.inicioChuvaSensibilidadeInfracaoFieldSpecified;
            }
            set {
                this.inicioChuvaSensibilidadeInfracaoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int marchaLentaExessivaSensibilidadeInfracao {
            get {
                return this.marchaLentaExessivaSensibilidadeInfracaoField;
            }
            set {
                this.marchaLentaExessivaSensibilidadeInfracaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool marchaLentaExessivaSensibilidadeInfracaoSpecified {
            get {
                return this.marchaLentaExessivaSensibilidadeInfracaoFieldSpecified;
            }
            set {
                this.marchaLentaExessivaSensibilidadeInfracaoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int peEmbreagemSensibilidadeInfracao {
            get {
                return this.peEmbreagemSensibilidadeInfracaoField;
            }
            set {
                this.peEmbreagemSensibilidadeInfracaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool peEmbreagemSensibilidadeInfracaoSpecified {
            get {
                return this.peEmbreagemSensibilidadeInfracaoFieldSpecified;
            }
            set {
                this.peEmbreagemSensibilidadeInfracaoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int pressaoOleoSensibilidadeInfracao {
            get {
                return this.pressaoOleoSensibilidadeInfracaoField;
            }
            set {
                this.pressaoOleoSensibilidadeInfracaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool pressaoOleoSensibilidadeInfracaoSpecified {
            get {
                return this.pressaoOleoSensibilidadeInfracaoFieldSpecified;
            }
            set {
                this.pressaoOleoSensibilidadeInfracaoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int rotacaoSensibilidadeInfracao {
            get {
                return this.rotacaoSensibilidadeInfracaoField;
            }
            set {
                this.rotacaoSensibilidadeInfracaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool rotacaoSensibilidadeInfracaoSpecified {
            get {
                return this.rotacaoSensibilidadeInfracaoFieldSpecified;
            }
            set {
                this.rotacaoSensibilidadeInfracaoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string tipoVeiculo {
            get {
                return this.tipoVeiculoField;
            }
            set {
                this.tipoVeiculoField = value;
            }
        }
    }
}
