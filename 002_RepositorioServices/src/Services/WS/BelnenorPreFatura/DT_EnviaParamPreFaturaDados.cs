/*
 * Holds the pCodTranspMatriz-style transport code string codTranspMatriz and the dataDe to dataAte
 * date range as plain data.
 */
using System;

namespace Services.WS.BelnenorPreFatura
{
    public class DT_EnviaParamPreFaturaDados
    {
        public string codTranspMatriz { get; set; }
        public DateTime dataDe { get; set; }
        public DateTime dataAte { get; set; }
    }
}
