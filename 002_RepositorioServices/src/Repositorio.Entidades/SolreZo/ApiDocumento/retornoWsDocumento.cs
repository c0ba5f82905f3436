/*
 * Reply from the document web service: error flag, message and the LayoutLote batch it returned.
 */
namespace Repositorio.Entidades.SolreZo.ApiDocumento
{
    public class retornoWsDocumento
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
        public Repositorio.Entidades.SolreZo.ApiDocumento.AssociacaoColeta.LayoutLote lote { get; set; }
    }
}
