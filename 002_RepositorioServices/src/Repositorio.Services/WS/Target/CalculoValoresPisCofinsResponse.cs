namespace Repositorio.Services.WS.Target
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tmsfrete.v2.targetmp.com.br")]
    public partial class CalculoValoresPisCofinsResponse
    {

        private ErroResponse erroField;

        private decimal valorCalculadoPisField;

        private bool valorCalculadoPisFieldSpecified;

        private decimal valorCalculadoCofinsField;

        private bool valorCalculadoCofinsFieldSpecified;

        private string demonstrativoCalculoField;

        private decimal baseCalculoPISCofinsField;

        private bool baseCalculoPISCofinsFieldSpecified;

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

        public decimal ValorCalculadoPis
        {
            get
            {
                return this.valorCalculadoPisField;
            }
            set
            {
                this.valorCalculadoPisField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorCalculadoPisSpecified
        {
            get
            {
                return this.valorCalculadoPisFieldSpecified;
            }
            set
            {
                this.valorCalculadoPisFieldSpecified = value;
            }
        }

        public decimal ValorCalculadoCofins
        {
            get
            {
                return this.valorCalculadoCofinsField;
            }
            set
            {
                this.valorCalculadoCofinsField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorCalculadoCofinsSpecified
        {
            get
            {
                return this.valorCalculadoCofinsFieldSpecified;
            }
            set
            {
                this.valorCalculadoCofinsFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string DemonstrativoCalculo
        {
            get
            {
                return this.demonstrativoCalculoField;
            }
            set
            {
                this.demonstrativoCalculoField = value;
            }
        }

        public decimal BaseCalculoPISCofins
        {
            get
            {
                return this.baseCalculoPISCofinsField;
            }
            set
            {
                this.baseCalculoPISCofinsField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BaseCalculoPISCofinsSpecified
        {
            get
            {
                return this.baseCalculoPISCofinsFieldSpecified;
            }
            set
            {
                this.baseCalculoPISCofinsFieldSpecified = value;
            }
        }
    }
}
