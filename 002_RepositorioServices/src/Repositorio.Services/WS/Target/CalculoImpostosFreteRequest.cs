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
    public partial class CalculoImpostosFreteRequest {
        
        private string cPFCNPJContratadoField;
        
        private decimal valorBrutoField;
        
        private bool valorBrutoFieldSpecified;
        
        private bool isentarINSSField;
        
        private bool isentarINSSFieldSpecified;
        
        private System.Nullable<System.DateTime> dataReferenciaField;
        
        private bool dataReferenciaFieldSpecified;
        
        private System.Nullable<int> codigoIBGEMunicipioISSField;
        
        private bool codigoIBGEMunicipioISSFieldSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CPFCNPJContratado {
            get {
                return this.cPFCNPJContratadoField;
            }
            set {
                this.cPFCNPJContratadoField = value;
            }
        }
        
        /// <remarks/>
        public decimal ValorBruto {
            get {
                return this.valorBrutoField;
            }
            set {
                this.valorBrutoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorBrutoSpecified {
            get {
                return this.valorBrutoFieldSpecified;
            }
            set {
                this.valorBrutoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool IsentarINSS {
            get {
                return this.isentarINSSField;
            }
            set {
                this.isentarINSSField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsentarINSSSpecified {
            get {
                return this.isentarINSSFieldSpecified;
            }
            set {
                this.isentarINSSFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> DataReferencia {
            get {
                return this.dataReferenciaField;
            }
            set {
                this.dataReferenciaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DataReferenciaSpecified {
            get {
                return this.dataReferenciaFieldSpecified;
            }
            set {
                this.dataReferenciaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> CodigoIBGEMunicipioISS {
            get {
                return this.codigoIBGEMunicipioISSField;
            }
            set {
                this.codigoIBGEMunicipioISSField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CodigoIBGEMunicipioISSSpecified {
            get {
                return this.codigoIBGEMunicipioISSFieldSpecified;
            }
            set {
                this.codigoIBGEMunicipioISSFieldSpecified = value;
            }
        }
    }
}
