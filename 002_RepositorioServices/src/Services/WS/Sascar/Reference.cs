namespace Services.WS.Sascar {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://webservice.web.integracao.sascar.com.br/")]
    public partial class macroTms3 {
        
        private int idMacroTms3Field;
        
        private bool idMacroTms3FieldSpecified;
        
        private int idVeiculoField;
        
        private bool idVeiculoFieldSpecified;
        
        private string layoutField;
        
        private string nomeField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int idMacroTms3 {
            get {
                return this.idMacroTms3Field;
            }
            set {
                this.idMacroTms3Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool idMacroTms3Specified {
            get {
                return this.idMacroTms3FieldSpecified;
            }
            set {
                this.idMacroTms3FieldSpecified = value;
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://webservice.web.integracao.sascar.com.br/")]
    public partial class layout {
        
        private int codigoField;
        
        private bool codigoFieldSpecified;
        
        private string dataAlteracaoField;
        
        private string dataCriacaoField;
        
        private string descricaoField;
        
        private int idLayoutField;
        
        private bool idLayoutFieldSpecified;
        
        private int tipoTecladoField;
        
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dataAlteracao {
            get {
                return this.dataAlteracaoField;
            }
            set {
                this.dataAlteracaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dataCriacao {
            get {
                return this.dataCriacaoField;
            }
            set {
                this.dataCriacaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string descricao {
            get {
                return this.descricaoField;
            }
            set {
                this.descricaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int idLayout {
            get {
                return this.idLayoutField;
            }
            set {
                this.idLayoutField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool idLayoutSpecified {
            get {
                return this.idLayoutFieldSpecified;
            }
            set {
                this.idLayoutFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tipoTeclado {
            get {
                return this.tipoTecladoField;
            }
            set {
                this.tipoTecladoField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://webservice.web.integracao.sascar.com.br/")]
    public partial class macroTd40 {
        
        private int idMacroTd40Field;
        
        private bool idMacroTd40FieldSpecified;
        
        private int idVeiculoField;
        
        private bool idVeiculoFieldSpecified;
        
        private string mensagemField;
        
        private int tipoMensagemField;
        
        private bool tipoMensagemFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int idMacroTd40 {
            get {
                return this.idMacroTd40Field;
            }
            set {
                this.idMacroTd40Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool idMacroTd40Specified {
            get {
                return this.idMacroTd40FieldSpecified;
            }
            set {
                this.idMacroTd40FieldSpecified = value;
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
        public string mensagem {
            get {
                return this.mensagemField;
            }
            set {
                this.mensagemField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tipoMensagem {
            get {
                return this.tipoMensagemField;
            }
            set {
                this.tipoMensagemField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tipoMensagemSpecified {
            get {
                return this.tipoMensagemFieldSpecified;
            }
            set {
                this.tipoMensagemFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://webservice.web.integracao.sascar.com.br/")]
    public partial class macro {
        
        private string desricaoField;
        
        private int idMacroField;
        
        private bool idMacroFieldSpecified;
        
        private string layoutField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string desricao {
            get {
                return this.desricaoField;
            }
            set {
                this.desricaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int idMacro {
            get {
                return this.idMacroField;
            }
            set {
                this.idMacroField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool idMacroSpecified {
            get {
                return this.idMacroFieldSpecified;
            }
            set {
                this.idMacroFieldSpecified = value;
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
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://webservice.web.integracao.sascar.com.br/")]
    public partial class layoutDetalhado {
        
        private string descricaoField;
        
        private int idLayoutField;
        
        private bool idLayoutFieldSpecified;
        
        private macro[] macrosField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string descricao {
            get {
                return this.descricaoField;
            }
            set {
                this.descricaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int idLayout {
            get {
                return this.idLayoutField;
            }
            set {
                this.idLayoutField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool idLayoutSpecified {
            get {
                return this.idLayoutFieldSpecified;
            }
            set {
                this.idLayoutFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("macros", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public macro[] macros {
            get {
                return this.macrosField;
            }
            set {
                this.macrosField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://webservice.web.integracao.sascar.com.br/")]
    public partial class macroTd50TmcdDetalhado {
        
        private int idMacroTd50TmcdField;
        
        private bool idMacroTd50TmcdFieldSpecified;
        
        private int idTmcdField;
        
        private bool idTmcdFieldSpecified;
        
        private layoutDetalhado[] listaLayoutField;
        
        private System.Nullable<int>[] listaVeiculosField;
        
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
        public int idTmcd {
            get {
                return this.idTmcdField;
            }
            set {
                this.idTmcdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool idTmcdSpecified {
            get {
                return this.idTmcdFieldSpecified;
            }
            set {
                this.idTmcdFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("listaLayout", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public layoutDetalhado[] listaLayout {
            get {
                return this.listaLayoutField;
            }
            set {
                this.listaLayoutField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("listaVeiculos", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public System.Nullable<int>[] listaVeiculos {
            get {
                return this.listaVeiculosField;
            }
            set {
                this.listaVeiculosField = value;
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://webservice.web.integracao.sascar.com.br/")]
    public partial class mascaraDispositivo {
        
        private System.Nullable<int>[] atuadoresField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("atuadores", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public System.Nullable<int>[] atuadores {
            get {
                return this.atuadoresField;
            }
            set {
                this.atuadoresField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://webservice.web.integracao.sascar.com.br/")]
    public partial class veiculo {
        
        private string ccidField;
        
        private string descricaoField;
        
        private string esnField;
        
        private int idAtuador1Field;
        
        private bool idAtuador1FieldSpecified;
        
        private int idAtuador2Field;
        
        private bool idAtuador2FieldSpecified;
        
        private int idAtuador3Field;
        
        private bool idAtuador3FieldSpecified;
        
        private int idAtuador4Field;
        
        private bool idAtuador4FieldSpecified;
        
        private int idAtuador5Field;
        
        private bool idAtuador5FieldSpecified;
        
        private int idAtuador6Field;
        
        private bool idAtuador6FieldSpecified;
        
        private int idAtuador7Field;
        
        private bool idAtuador7FieldSpecified;
        
        private int idAtuador8Field;
        
        private bool idAtuador8FieldSpecified;
        
        private int idClienteField;
        
        private bool idClienteFieldSpecified;
        
        private int idContratoClienteField;
        
        private bool idContratoClienteFieldSpecified;
        
        private long idEquipamentoField;
        
        private bool idEquipamentoFieldSpecified;
        
        private string idEquipamentoDescField;
        
        private int idLayoutField;
        
        private bool idLayoutFieldSpecified;
        
        private int idProjetoField;
        
        private bool idProjetoFieldSpecified;
        
        private int idSensor1Field;
        
        private bool idSensor1FieldSpecified;
        
        private int idSensor2Field;
        
        private bool idSensor2FieldSpecified;
        
        private int idSensor3Field;
        
        private bool idSensor3FieldSpecified;
        
        private int idSensor4Field;
        
        private bool idSensor4FieldSpecified;
        
        private int idSensor5Field;
        
        private bool idSensor5FieldSpecified;
        
        private int idSensor6Field;
        
        private bool idSensor6FieldSpecified;
        
        private int idSensor7Field;
        
        private bool idSensor7FieldSpecified;
        
        private int idSensor8Field;
        
        private bool idSensor8FieldSpecified;
        
        private int idSerial0Field;
        
        private bool idSerial0FieldSpecified;
        
        private int idSerial1Field;
        
        private bool idSerial1FieldSpecified;
        
        private int idVeiculoField;
        
        private bool idVeiculoFieldSpecified;
        
        private string placaField;
        
        private int portaBloqueioField;
        
        private bool portaBloqueioFieldSpecified;
        
        private int portaPanicoField;
        
        private bool portaPanicoFieldSpecified;
        
        private bool satelitalField;
        
        private bool sensorUmidadeTemperaturaField;
        
        private bool sensorUmidadeTemperaturaFieldSpecified;
        
        private bool telemetriaField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ccid {
            get {
                return this.ccidField;
            }
            set {
                this.ccidField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string descricao {
            get {
                return this.descricaoField;
            }
            set {
                this.descricaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string esn {
            get {
                return this.esnField;
            }
            set {
                this.esnField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int idAtuador1 {
            get {
                return this.idAtuador1Field;
            }
            set {
                this.idAtuador1Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool idAtuador1Specified {
            get {
                return this.idAtuador1FieldSpecified;
            }
            set {
                this.idAtuador1FieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int idAtuador2 {
            get {
                return this.idAtuador2Field;
            }
            set {
                this.idAtuador2Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool idAtuador2Specified {
            get {
                return this.idAtuador2FieldSpecified;
            }
            set {
                this.idAtuador2FieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int idAtuador3 {
            get {
                return this.idAtuador3Field;
            }
            set {
                this.idAtuador3Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool idAtuador3Specified {
            get {
                return this.idAtuador3FieldSpecified;
            }
            set {
                this.idAtuador3FieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int idAtuador4 {
            get {
                return this.idAtuador4Field;
            }
            set {
                this.idAtuador4Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool idAtuador4Specified {
            get {
                return this.idAtuador4FieldSpecified;
            }
            set {
                this.idAtuador4FieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int idAtuador5 {
            get {
                return this.idAtuador5Field;
            }
            set {
                this.idAtuador5Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool idAtuador5Specified {
            get {
                return this.idAtuador5FieldSpecified;
            }
            set {
                this.idAtuador5FieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int idAtuador6 {
            get {
                return this.idAtuador6Field;
            }
            set {
                this.idAtuador6Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool idAtuador6Specified {
            get {
                return this.idAtuador6FieldSpecified;
            }
            set {
                this.idAtuador6FieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int idAtuador7 {
            get {
                return this.idAtuador7Field;
            }
            set {
                this.idAtuador7Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool idAtuador7Specified {
            get {
                return this.idAtuador7FieldSpecified;
            }
            set {
                this.idAtuador7FieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int idAtuador8 {
            get {
                return this.idAtuador8Field;
            }
            set {
                this.idAtuador8Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool idAtuador8Specified {
            get {
                return this.idAtuador8FieldSpecified;
            }
            set {
                this.idAtuador8FieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int idCliente {
            get {
                return this.idClienteField;
            }
            set {
                this.idClienteField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool idClienteSpecified {
            get {
                return this.idClienteFieldSpecified;
            }
            set {
                this.idClienteFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int idContratoCliente {
            get {
                return this.idContratoClienteField;
            }
            set {
                this.idContratoClienteField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool idContratoClienteSpecified {
            get {
                return this.idContratoClienteFieldSpecified;
            }
            set {
                this.idContratoClienteFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long idEquipamento {
            get {
                return this.idEquipamentoField;
            }
            set {
                this.idEquipamentoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool idEquipamentoSpecified {
            get {
                return this.idEquipamentoFieldSpecified;
            }
            set {
                this.idEquipamentoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string idEquipamentoDesc {
            get {
                return this.idEquipamentoDescField;
            }
            set {
                this.idEquipamentoDescField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int idLayout {
            get {
                return this.idLayoutField;
            }
            set {
                this.idLayoutField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool idLayoutSpecified {
            get {
                return this.idLayoutFieldSpecified;
            }
            set {
                this.idLayoutFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int idProjeto {
            get {
                return this.idProjetoField;
            }
            set {
                this.idProjetoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool idProjetoSpecified {
            get {
                return this.idProjetoFieldSpecified;
            }
            set {
                this.idProjetoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int idSensor1 {
            get {
                return this.idSensor1Field;
            }
            set {
                this.idSensor1Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool idSensor1Specified {
            get {
                return this.idSensor1FieldSpecified;
            }
            set {
                this.idSensor1FieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int idSensor2 {
            get {
                return this.idSensor2Field;
            }
            set {
                this.idSensor2Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool idSensor2Specified {
            get {
                return this.idSensor2FieldSpecified;
            }
            set {
                this.idSensor2FieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int idSensor3 {
            get {
                return this.idSensor3Field;
            }
            set {
                this.idSensor3Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool idSensor3Specified {
            get {
                return this.idSensor3FieldSpecified;
            }
            set {
                this.idSensor3FieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int idSensor4 {
            get {
                return this.idSensor4Field;
            }
            set {
                this.idSensor4Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool idSensor4Specified {
            get {
                return this.idSensor4FieldSpecified;
            }
            set {
                this.idSensor4FieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int idSensor5 {
            get {
                return this.idSensor5Field;
            }
            set {
                this.idSensor5Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool idSensor5Specified {
            get {
                return this.idSensor5FieldSpecified;
            }
            set {
                this.idSensor5FieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int idSensor6 {
            get {
                return this.idSensor6Field;
            }
            set {
                this.idSensor6Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool idSensor6Specified {
            get {
                return this.idSensor6FieldSpecified;
            }
            set {
                this.idSensor6FieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int idSensor7 {
            get {
                return this.idSensor7Field;
            }
            set {
                this.idSensor7Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool idSensor7Specified {
            get {
                return this.idSensor7FieldSpecified;
            }
            set {
                this.idSensor7FieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int idSensor8 {
            get {
                return this.idSensor8Field;
            }
            set {
                this.idSensor8Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool idSensor8Specified {
            get {
                return this.idSensor8FieldSpecified;
            }
            set {
                this.idSensor8FieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int idSerial0 {
            get {
                return this.idSerial0Field;
            }
            set {
                this.idSerial0Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool idSerial0Specified {
            get {
                return this.idSerial0FieldSpecified;
            }
            set {
                this.idSerial0FieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int idSerial1 {
            get {
                return this.idSerial1Field;
            }
            set {
                this.idSerial1Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool idSerial1Specified {
            get {
                return this.idSerial1FieldSpecified;
            }
            set {
                this.idSerial1FieldSpecified = value;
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
        public string placa {
            get {
                return this.placaField;
            }
            set {
                this.placaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int portaBloqueio {
            get {
                return this.portaBloqueioField;
            }
            set {
                this.portaBloqueioField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool portaBloqueioSpecified {
            get {
                return this.portaBloqueioFieldSpecified;
            }
            set {
                this.portaBloqueioFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int portaPanico {
            get {
                return this.portaPanicoField;
            }
            set {
                this.portaPanicoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool portaPanicoSpecified {
            get {
                return this.portaPanicoFieldSpecified;
            }
            set {
                this.portaPanicoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool satelital {
            get {
                return this.satelitalField;
            }
            set {
                this.satelitalField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool sensorUmidadeTemperatura {
            get {
                return this.sensorUmidadeTemperaturaField;
            }
            set {
                this.sensorUmidadeTemperaturaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool sensorUmidadeTemperaturaSpecified {
            get {
                return this.sensorUmidadeTemperaturaFieldSpecified;
            }
            set {
                this.sensorUmidadeTemperaturaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool telemetria {
            get {
                return this.telemetriaField;
            }
            set {
                this.telemetriaField = value;
            }
        }
    }
}
