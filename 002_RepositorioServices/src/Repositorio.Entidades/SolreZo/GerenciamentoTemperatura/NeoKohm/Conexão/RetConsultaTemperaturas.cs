/*
 * One temperature query row: equipment, position, ar_retorno, plate and date, all as text.
 */
namespace Repositorio.Entidades.SolreZo.GerenciamentoTemperatura.NeoKohm.Conexão
{
    public class RetConsultaTemperaturas
    {
        public string equipamento { get; set; }
        public string latitude { get; set; }
        public string longitude { get; set; }
        public string ar_retorno { get; set; }
        public string placa { get; set; }
        public string data { get; set; }
    }
}
