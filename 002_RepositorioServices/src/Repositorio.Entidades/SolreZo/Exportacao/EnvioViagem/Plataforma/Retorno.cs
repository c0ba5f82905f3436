/*
 * One warning text from the trip send reply.
 */
namespace Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem.Plataforma
{
    public class Retorno
    {
        public string aviso { get; set; }
    }
}
