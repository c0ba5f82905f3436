/*
 * Vehicle that pulls the load, given by one identifier.
 */
namespace Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem.Plataforma
{
    public class Tracionador
    {
        public string identificador { get; set; }
    }
}
