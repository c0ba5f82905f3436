/*
 * Extra fields of a registered event: a numeric protocol and a status description.
 */
namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class envFncDocEleEventoRegCamposAdicionais
    {
        public long numeroprotocolo { get; set; }
        public string descricaostatusresposta { get; set; }
    }
}
