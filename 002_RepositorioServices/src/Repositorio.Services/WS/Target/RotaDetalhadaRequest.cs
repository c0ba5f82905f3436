namespace Repositorio.Services.WS.Target
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tmsfrete.v2.targetmp.com.br")]
    public partial class RotaDetalhadaRequest
    {

        private string nomeRotaField;

        private int categoriaVeiculoField;

        private bool categoriaVeiculoFieldSpecified;

        private RotaDetalhadaParada[] paradasField;

        private bool rotaTemporariaField;

        private bool rotaTemporariaFieldSpecified;

        private bool somenteCalculoField;

        private bool somenteCalculoFieldSpecified;

        private System.Nullable<int> idTipoCaminhoRotaField;

        private bool idTipoCaminhoRotaFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string NomeRota
        {
            get
            {
                return this.nomeRotaField;
            }
            set
            {
                this.nomeRotaField = value;
            }
        }

        public int CategoriaVeiculo
        {
            get
            {
                return this.categoriaVeiculoField;
            }
            set
            {
                this.categoriaVeiculoField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CategoriaVeiculoSpecified
        {
            get
            {
                return this.categoriaVeiculoFieldSpecified;
            }
            set
            {
                this.categoriaVeiculoFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(IsNullable = true)]
        public RotaDetalhadaParada[] Paradas
        {
            get
            {
                return this.paradasField;
            }
            set
            {
                this.paradasField = value;
            }
        }

        public bool RotaTemporaria
        {
            get
            {
                return this.rotaTemporariaField;
            }
            set
            {
                this.rotaTemporariaField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RotaTemporariaSpecified
        {
            get
            {
                return this.rotaTemporariaFieldSpecified;
            }
            set
            {
                this.rotaTemporariaFieldSpecified = value;
            }
        }

        public bool SomenteCalculo
        {
            get
            {
                return this.somenteCalculoField;
            }
            set
            {
                this.somenteCalculoField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SomenteCalculoSpecified
        {
            get
            {
                return this.somenteCalculoFieldSpecified;
            }
            set
            {
                this.somenteCalculoFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<int> IdTipoCaminhoRota
        {
            get
            {
                return this.idTipoCaminhoRotaField;
            }
            set
            {
                this.idTipoCaminhoRotaField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdTipoCaminhoRotaSpecified
        {
            get
            {
                return this.idTipoCaminhoRotaFieldSpecified;
            }
            set
            {
                this.idTipoCaminhoRotaFieldSpecified = value;
            }
        }
    }
}
