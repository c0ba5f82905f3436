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
    public partial class CadastroAtualizacaoDadosItemReguaImpostoResponse {
        
        private ErroResponse erroField;
        
        private int idReguaImpostosField;
        
        private bool idReguaImpostosFieldSpecified;
        
        private int anoVigenciaField;
        
        private bool anoVigenciaFieldSpecified;
        
        private System.DateTime dataVigenciaField;
        
        private bool dataVigenciaFieldSpecified;
        
        private string tipoImpostoField;
        
        private decimal baseCalculoMinimaField;
        
        private bool baseCalculoMinimaFieldSpecified;
        
        private decimal baseCalculoMaximaField;
        
        private bool baseCalculoMaximaFieldSpecified;
        
        private decimal aliquotaField;
        
        private bool aliquotaFieldSpecified;
        
        private decimal valorDeducaoField;
        
        private bool valorDeducaoFieldSpecified;
        
        private decimal baseIncidenciaField;
        
        private bool baseIncidenciaFieldSpecified;
        
        private bool ativoField;
        
        private bool ativoFieldSpecified;
        
        private System.Nullable<int> codigoIBGEMunicipioISSField;
        
        private bool codigoIBGEMunicipioISSFieldSpecified;
        
        private int ordemFaixaField;
        
        private bool ordemFaixaFieldSpecified;
        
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
        public int IdReguaImpostos {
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
        public int AnoVigencia {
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
        public System.DateTime DataVigencia {
            get {
                return this.dataVigenciaField;
            }
            set {
                this.dataVigenciaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DataVigenciaSpecified {
            get {
                return this.dataVigenciaFieldSpecified;
            }
            set {
                this.dataVigenciaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string TipoImposto {
            get {
                return this.tipoImpostoField;
            }
            set {
                this.tipoImpostoField = value;
            }
        }
        
        /// <remarks/>
        public decimal BaseCalculoMinima {
            get {
                return this.baseCalculoMinimaField;
            }
            set {
                this.baseCalculoMinimaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BaseCalculoMinimaSpecified {
            get {
                return this.baseCalculoMinimaFieldSpecified;
            }
            set {
                this.baseCalculoMinimaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public decimal BaseCalculoMaxima {
            get {
                return this.baseCalculoMaximaField;
            }
            set {
                this.baseCalculoMaximaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BaseCalculoMaximaSpecified {
            get {
                return this.baseCalculoMaximaFieldSpecified;
            }
            set {
                this.baseCalculoMaximaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public decimal Aliquota {
            get {
                return this.aliquotaField;
            }
            set {
                this.aliquotaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AliquotaSpecified {
            get {
                return this.aliquotaFieldSpecified;
            }
            set {
                this.aliquotaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public decimal ValorDeducao {
            get {
                return this.valorDeducaoField;
            }
            set {
                this.valorDeducaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorDeducaoSpecified {
            get {
                return this.valorDeducaoFieldSpecified;
            }
            set {
                this.valorDeducaoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public decimal BaseIncidencia {
            get {
                return this.baseIncidenciaField;
            }
            set {
                this.baseIncidenciaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BaseIncidenciaSpecified {
            get {
                return this.baseIncidenciaFieldSpecified;
            }
            set {
                this.baseIncidenciaFieldSpecified = value;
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
        
        /// <remarks/>
        public int OrdemFaixa {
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
    }
}
