/*
 * Holds only a long integration id, which reads 0 when unset.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_integracao_evnera_programacaoembarque_pendente_envio
    {
        public long IdIntegracao { get; set; }
    }
}
