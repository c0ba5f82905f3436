/*
 * One delivery stop of a shipment schedule: recipient and sender CNPJ, start and end date and time
 * as separate strings, quantity, weight and the CT-e list.
 */
using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.IntegracaoEvneRa.ProgramacaoEmbarque
{
    public class TagLocaisEntrega
    {
        public string destinatarioCnpj { get; set; }
        public string dataInicioEntrega { get; set; }
        public string horaInicioEntrega { get; set; }
        public string dataFimEntrega { get; set; }
        public string horaFimEntrega { get; set; }
        /// <summary>
        /// quantida is spelled this way and, like peso, is a string.
        /// </summary>
        public string quantida { get; set; }
        public string peso { get; set; }
        public string cnpjRemetente { get; set; }
        public List<TagCtes> ctes { get; set; }
    }
}
