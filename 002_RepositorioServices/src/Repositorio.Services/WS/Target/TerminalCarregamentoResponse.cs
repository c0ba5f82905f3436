namespace Repositorio.Services.WS.Target
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tmsfrete.v2.targetmp.com.br")]
    public partial class TerminalCarregamentoResponse
    {

        private int idTerminalCarregamentoField;

        private bool idTerminalCarregamentoFieldSpecified;

        private string razaoSocialField;

        private string cPFCNPJField;

        public int idTerminalCarregamento
        {
            get
            {
                return this.idTerminalCarregamentoField;
            }
            set
            {
                this.idTerminalCarregamentoField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool idTerminalCarregamentoSpecified
        {
            get
            {
                return this.idTerminalCarregamentoFieldSpecified;
            }
            set
            {
                this.idTerminalCarregamentoFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string RazaoSocial
        {
            get
            {
                return this.razaoSocialField;
            }
            set
            {
                this.razaoSocialField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string CPFCNPJ
        {
            get
            {
                return this.cPFCNPJField;
            }
            set
            {
                this.cPFCNPJField = value;
            }
        }
    }
}
