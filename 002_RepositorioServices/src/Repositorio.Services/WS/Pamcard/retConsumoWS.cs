using System.Collections.Generic;

namespace Repositorio.Services.WS.Pamcard
{
    public class retConsumoWS
    {
        public bool Erro { get; set; }
        public string arquivoEnvio { get; set; }
        public string arquivoRetorno { get; set; }
        public string Mensagem { get; set; }
        public List<Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.GPSPamcary.Tag> tagRetorno { get; set; }
        public List<object> mensagens { get; set; }
        public string idViagemAdministradora { get; set; }
        public string digitoViagemAdministradora { get; set; }
        public string statusParcelaConsultada { get; set; }
        public string statusPedagioConsultado { get; set; }
        public string dataPagamentoParcela { get; set; }
        public string statusViagemConsultada { get; set; }
        public string pedagioKm { get; set; }
        public string pedagioValor { get; set; }
        public string PedagioValorCarregado { get; set; }
        public string rotaID { get; set; }
    }
}
