using System;
using System.Diagnostics;
using System.Xml.Serialization;

#pragma warning disable 1591

namespace Repositorio.Services.WS.Target {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tmsfrete.v2.targetmp.com.br")]
    public partial class CalculoImpostosFreteResponse {
        
        private ErroResponse erroField;
        
        private decimal valorCalculadoINSSField;
        
        private bool valorCalculadoINSSFieldSpecified;
        
        private decimal valorCalculadoSESTSENATField;
        
        private bool valorCalculadoSESTSENATFieldSpecified;
        
        private decimal valorCalculadoIRRFField;
        
        private bool valorCalculadoIRRFFieldSpecified;
        
        private System.Nullable<decimal> valorCalculadoISSField;
        
        private bool valorCalculadoISSFieldSpecified;
        
        private string demonstrativoCalculoField;
        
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
        public decimal ValorCalculadoINSS {
            get {
                return this.valorCalculadoINSSField;
            }
            set {
                this.valorCalculadoINSSField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorCalculadoINSSSpecified {
            get {
                return this.valorCalculadoINSSFieldSpecified;
            }
            set {
                this.valorCalculadoINSSFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public decimal ValorCalculadoSESTSENAT {
            get {
                return this.valorCalculadoSESTSENATField;
            }
            set {
                this.valorCalculadoSESTSENATField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorCalculadoSESTSENATSpecified {
            get {
                return this.valorCalculadoSESTSENATFieldSpecified;
            }
            set {
                this.valorCalculadoSESTSENATFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public decimal ValorCalculadoIRRF {
            get {
                return this.valorCalculadoIRRFField;
            }
            set {
                this.valorCalculadoIRRFField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorCalculadoIRRFSpecified {
            get {
                return this.valorCalculadoIRRFFieldSpecified;
            }
            set {
                this.valorCalculadoIRRFFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> ValorCalculadoISS {
            get {
                return this.valorCalculadoISSField;
            }
            set {
                this.valorCalculadoISSField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorCalculadoISSSpecified {
            get {
                return this.valorCalculadoISSFieldSpecified;
            }
            set {
                this.valorCalculadoISSFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DemonstrativoCalculo {
            get {
                return this.demonstrativoCalculoField;
            }
            set {
                this.demonstrativoCalculoField = value;
            }
        }
    }
}
