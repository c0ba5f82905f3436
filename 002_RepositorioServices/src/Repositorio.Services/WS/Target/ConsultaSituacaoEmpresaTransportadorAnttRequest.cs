#pragma warning disable 1591

using System;
using System.Diagnostics;
using System.Xml.Serialization;


namespace Repositorio.Services.WS.Target {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class ConsultaSituacaoEmpresaTransportadorAnttRequest {
        
        private string cPFCNPJField;
        
        private string rNTRCField;
        
        private string nomeRazaoSocialTransportadorField;
        
        private string telefoneContatoTransportadorField;
        
        private string emailTransportadorField;
        
        private int tipoTransportadorField;
        
        private bool tipoTransportadorFieldSpecified;
        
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
        public string NomeRazaoSocialTransportador {
            get {
                return this.nomeRazaoSocialTransportadorField;
            }
            set {
                this.nomeRazaoSocialTransportadorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string TelefoneContatoTransportador {
            get {
                return this.telefoneContatoTransportadorField;
            }
            set {
                this.telefoneContatoTransportadorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string EmailTransportador {
            get {
                return this.emailTransportadorField;
            }
            set {
                this.emailTransportadorField = value;
            }
        }
        
        /// <remarks/>
        public int TipoTransportador {
            get {
                return this.tipoTransportadorField;
            }
            set {
                this.tipoTransportadorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TipoTransportadorSpecified {
            get {
                return this.tipoTransportadorFieldSpecified;
            }
            set {
                this.tipoTransportadorFieldSpecified = value;
            }
        }
    }
}
