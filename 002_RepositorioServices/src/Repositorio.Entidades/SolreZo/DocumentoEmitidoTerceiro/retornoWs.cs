/*
 * Result for third-party documents: error flag and message.
 */
namespace Repositorio.Entidades.SolreZo.DocumentoEmitidoTerceiro
{
    public class retornoWs
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}
