/*
 * Result of generating a CT-e from imported XML: an error flag, a message and the nullable key of
 * the generated document. Here numero is int, while sibling results use long.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_conhecimento_importarxml_gerarcte
    {
        public bool erro { get; set; }
        public int? grupo { get; set; }
        public int? empresa { get; set; }
        public int? filial { get; set; }
        public int? unidade { get; set; }
        public int? diferenciadornumero { get; set; }
        public int? serie { get; set; }
        public int? numero { get; set; }
        public string mensagem { get; set; }
    }
}
