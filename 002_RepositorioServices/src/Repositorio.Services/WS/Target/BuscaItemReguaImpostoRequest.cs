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
    public partial class BuscaItemReguaImpostoRequest {
        
        private int quantidadeItensPorPaginaField;
        
        private bool quantidadeItensPorPaginaFieldSpecified;
        
        private int numeroPaginaField;
        
        private bool numeroPaginaFieldSpecified;
        
        private System.Nullable<int> idReguaImpostosField;
        
        private bool idReguaImpostosFieldSpecified;
        
        private System.Nullable<int> tipoImpostoField;
        
        private bool tipoImpostoFieldSpecified;
        
        private System.Nullable<int> anoVigenciaField;
        
        private bool anoVigenciaFieldSpecified;
        
        private System.Nullable<int> ordemFaixaField;
        
        private bool ordemFaixaFieldSpecified;
        
        private System.Nullable<bool> ativoField;
        
        private bool ativoFieldSpecified;
        
        private System.Nullable<int> codigoIBGEMunicipioISSField;
        
        private bool codigoIBGEMunicipioISSFieldSpecified;
        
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
        public System.Nullable<int> IdReguaImpostos {
            get {
                return this.idReguaImpostosField;
            }
            set {
                this.idReguaImpostosField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdReguaImpostosSpecified {
            get {
                return this.idReguaImpostosFieldSpecified;
            }
            set {
                this.idReguaImpostosFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> TipoImposto {
            get {
                return this.tipoImpostoField;
            }
            set {
                this.tipoImpostoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TipoImpostoSpecified {
            get {
                return this.tipoImpostoFieldSpecified;
            }
            set {
                this.tipoImpostoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> AnoVigencia {
            get {
                return this.anoVigenciaField;
            }
            set {
                this.anoVigenciaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AnoVigenciaSpecified {
            get {
                return this.anoVigenciaFieldSpecified;
            }
            set {
                this.anoVigenciaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> OrdemFaixa {
            get {
                return this.ordemFaixaField;
            }
            set {
                this.ordemFaixaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OrdemFaixaSpecified {
            get {
                return this.ordemFaixaFieldSpecified;
            }
            set {
                this.ordemFaixaFieldSpecified = value;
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
