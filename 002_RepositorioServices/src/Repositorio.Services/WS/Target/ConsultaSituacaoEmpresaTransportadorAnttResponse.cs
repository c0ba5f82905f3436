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
    public partial class ConsultaSituacaoEmpresaTransportadorAnttResponse {
        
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
        public System.DateTime DataValidadeRNTRC {
            get {
                return this.dataValidadeRNTRCField;
            }
            set {
                this.dataValidadeRNTRCField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DataValidadeRNTRCSpecified {
            get {
                return this.dataValidadeRNTRCFieldSpecified;
            }
            set {
                this.dataValidadeRNTRCFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool EquiparadoTAC {
            get {
                return this.equiparadoTACField;
            }
            set {
                this.equiparadoTACField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EquiparadoTACSpecified {
            get {
                return this.equiparadoTACFieldSpecified;
            }
            set {
                this.equiparadoTACFieldSpecified = value;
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
        public bool RNTRCAtivo {
            get {
                return this.rNTRCAtivoField;
            }
            set {
                this.rNTRCAtivoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RNTRCAtivoSpecified {
            get {
                return this.rNTRCAtivoFieldSpecified;
            }
            set {
                this.rNTRCAtivoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RNTRCTransportador {
            get {
                return this.rNTRCTransportadorField;
            }
            set {
                this.rNTRCTransportadorField = value;
            }
        }
        
        /// <remarks/>
        public TipoTransportador TipoTransportador {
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string MensagemRetorno {
            get {
                return this.mensagemRetornoField;
            }
            set {
                this.mensagemRetornoField = value;
            }
        }
        
        /// <remarks/>
        public bool DispensadoPelaANTT {
            get {
                return this.dispensadoPelaANTTField;
            }
            set {
                this.dispensadoPelaANTTField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DispensadoPelaANTTSpecified {
            get {
                return this.dispensadoPelaANTTFieldSpecified;
            }
            set {
                this.dispensadoPelaANTTFieldSpecified = value;
            }
        }
    }
}
