/*
 * Reply to a shipment schedule, carrying only a list of errors.
 */
using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.IntegracaoEvneRa.ProgramacaoEmbarque
{
    public class RetEnvioProgramacaoEmbarque
    {
        public List<TagErro> erros { get; set; }
    }
}
