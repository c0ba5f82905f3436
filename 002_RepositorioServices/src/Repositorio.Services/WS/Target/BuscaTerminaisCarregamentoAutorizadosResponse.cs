namespace Repositorio.Services.WS.Target
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tmsfrete.v2.targetmp.com.br")]
    public partial class BuscaTerminaisCarregamentoAutorizadosResponse
    {

        private ErroResponse erroField;

        private TerminalCarregamentoResponse[] terminaisCarregamentoField;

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

        [System.Xml.Serialization.XmlArrayAttribute(IsNullable = true)]
        public TerminalCarregamentoResponse[] TerminaisCarregamento
        {
            get
            {
                return this.terminaisCarregamentoField;
            }
            set
            {
                this.terminaisCarregamentoField = value;
            }
        }
    }
}
