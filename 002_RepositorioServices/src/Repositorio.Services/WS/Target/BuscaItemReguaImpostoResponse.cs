namespace Repositorio.Services.WS.Target
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tmsfrete.v2.targetmp.com.br")]
    public partial class BuscaItemReguaImpostoResponse
    {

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

        private int ordemFaixaField;

        private bool ordemFaixaFieldSpecified;

        private System.Nullable<int> codigoIBGEMunicipioISSField;

        private bool codigoIBGEMunicipioISSFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public ErroResponse Erro
        {
            get
            {
                return this.erroField;
            }
            set
            {
                this.erroField = value;
            }
        }

        public int IdReguaImpostos
        {
            get
            {
                return this.idReguaImpostosField;
            }
            set
            {
                this.idReguaImpostosField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdReguaImpostosSpecified
        {
            get
            {
                return this.idReguaImpostosFieldSpecified;
            }
            set
            {
                this.idReguaImpostosFieldSpecified = value;
            }
        }

        public int AnoVigencia
        {
            get
            {
                return this.anoVigenciaField;
            }
            set
            {
                this.anoVigenciaField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AnoVigenciaSpecified
        {
            get
            {
                return this.anoVigenciaFieldSpecified;
            }
            set
            {
                this.anoVigenciaFieldSpecified = value;
            }
        }

        public System.DateTime DataVigencia
        {
            get
            {
                return this.dataVigenciaField;
            }
            set
            {
                this.dataVigenciaField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DataVigenciaSpecified
        {
            get
            {
                return this.dataVigenciaFieldSpecified;
            }
            set
            {
                this.dataVigenciaFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string TipoImposto
        {
            get
            {
                return this.tipoImpostoField;
            }
            set
            {
                this.tipoImpostoField = value;
            }
        }

        public decimal BaseCalculoMinima
        {
            get
            {
                return this.baseCalculoMinimaField;
            }
            set
            {
                this.baseCalculoMinimaField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BaseCalculoMinimaSpecified
        {
            get
            {
                return this.baseCalculoMinimaFieldSpecified;
            }
            set
            {
                this.baseCalculoMinimaFieldSpecified = value;
            }
        }

        public decimal BaseCalculoMaxima
        {
            get
            {
                return this.baseCalculoMaximaField;
            }
            set
            {
                this.baseCalculoMaximaField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BaseCalculoMaximaSpecified
        {
            get
            {
                return this.baseCalculoMaximaFieldSpecified;
            }
            set
            {
                this.baseCalculoMaximaFieldSpecified = value;
            }
        }

        public decimal Aliquota
        {
            get
            {
                return this.aliquotaField;
            }
            set
            {
                this.aliquotaField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AliquotaSpecified
        {
            get
            {
                return this.aliquotaFieldSpecified;
            }
            set
            {
                this.aliquotaFieldSpecified = value;
            }
        }

        public decimal ValorDeducao
        {
            get
            {
                return this.valorDeducaoField;
            }
            set
            {
                this.valorDeducaoField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorDeducaoSpecified
        {
            get
            {
                return this.valorDeducaoFieldSpecified;
            }
            set
            {
                this.valorDeducaoFieldSpecified = value;
            }
        }

        public decimal BaseIncidencia
        {
            get
            {
                return this.baseIncidenciaField;
            }
            set
            {
                this.baseIncidenciaField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BaseIncidenciaSpecified
        {
            get
            {
                return this.baseIncidenciaFieldSpecified;
            }
            set
            {
                this.baseIncidenciaFieldSpecified = value;
            }
        }

        public bool Ativo
        {
            get
            {
                return this.ativoField;
            }
            set
            {
                this.ativoField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AtivoSpecified
        {
            get
            {
                return this.ativoFieldSpecified;
            }
            set
            {
                this.ativoFieldSpecified = value;
            }
        }

        public int OrdemFaixa
        {
            get
            {
                return this.ordemFaixaField;
            }
            set
            {
                this.ordemFaixaField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OrdemFaixaSpecified
        {
            get
            {
                return this.ordemFaixaFieldSpecified;
            }
            set
            {
                this.ordemFaixaFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<int> CodigoIBGEMunicipioISS
        {
            get
            {
                return this.codigoIBGEMunicipioISSField;
            }
            set
            {
                this.codigoIBGEMunicipioISSField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CodigoIBGEMunicipioISSSpecified
        {
            get
            {
                return this.codigoIBGEMunicipioISSFieldSpecified;
            }
            set
            {
                this.codigoIBGEMunicipioISSFieldSpecified = value;
            }
        }
    }
}
