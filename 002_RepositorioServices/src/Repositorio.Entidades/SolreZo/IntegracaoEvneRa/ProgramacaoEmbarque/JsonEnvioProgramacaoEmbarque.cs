/*
 * Request body wrapping one shipment schedule under programacaoEmbarque.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoEvneRa.ProgramacaoEmbarque
{
    public class JsonEnvioProgramacaoEmbarque
    {
        public TagProgramacaoEmbarque programacaoEmbarque { get; set; }
    }
}
