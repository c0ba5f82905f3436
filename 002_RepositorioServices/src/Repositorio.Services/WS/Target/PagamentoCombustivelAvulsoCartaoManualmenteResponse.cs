namespace Repositorio.Services.WS.Target
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tmsfrete.v2.targetmp.com.br")]
    public partial class PagamentoCombustivelAvulsoCartaoManualmenteResponse
    {

        private ErroResponse erroField;

        private int idTransacaoCartaoField;

        private bool idTransacaoCartaoFieldSpecified;

        private string mensagemRetornoField;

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

        public int IdTransacaoCartao
        {
            get
            {
                return this.idTransacaoCartaoField;
            }
            set
            {
                this.idTransacaoCartaoField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdTransacaoCartaoSpecified
        {
            get
            {
                return this.idTransacaoCartaoFieldSpecified;
            }
            set
            {
                this.idTransacaoCartaoFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string MensagemRetorno
        {
            get
            {
                return this.mensagemRetornoField;
            }
            set
            {
                this.mensagemRetornoField = value;
            }
        }
    }
}
