namespace Repositorio.Services.WS.Target
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tmsfrete.v2.targetmp.com.br")]
    public partial class CalculoValoresPisCofinsRequest
    {

        private decimal valorLiquidoField;

        private bool valorLiquidoFieldSpecified;

        public decimal ValorLiquido
        {
            get
            {
                return this.valorLiquidoField;
            }
            set
            {
                this.valorLiquidoField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorLiquidoSpecified
        {
            get
            {
                return this.valorLiquidoFieldSpecified;
            }
            set
            {
                this.valorLiquidoFieldSpecified = value;
            }
        }
    }
}
