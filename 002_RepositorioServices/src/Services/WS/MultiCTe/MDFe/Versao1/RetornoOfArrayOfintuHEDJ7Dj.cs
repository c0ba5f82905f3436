using System.Collections.Generic;

namespace Services.WS.MultiCTe.MDFe.Versao1
{
    public class RetornoOfArrayOfintuHEDJ7Dj
    {
        public bool Status { get; set; }
        public object Mensagem { get; set; }
        public List<object> Objeto { get; set; }
    }
}
