/*
 * One cancelled document inside retDocSubCanc: the CT-e key, the cancellation date and protocol,
 * and its NSU. DT_CANC stays null when the element is absent.
 */
using System;

namespace Repositorio.Entidades.BrabeVio.VBLOG
{
    public class grupoDocCanc
    {
        public string CHV_CTE { get; set; }
        public DateTime? DT_CANC { get; set; }
        public string nProt_CANC { get; set; }
        public string NSU { get; set; }
    }
}
