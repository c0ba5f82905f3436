/*
 * One fuel transaction: ids, station CNPJ, date as text, plate, litres, price per litre, total as
 * decimals, and the fuel type.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoAbastecimento.TicketLog
{
    public class TransacaoAbastecimento
    {
        public long codigoTransacao { get; set; }
        public string cnpjEstabelecimento { get; set; }
        public string dataTransacao { get; set; }
        public string placa { get; set; }
        /// <summary>
        /// Registration number and odometer are nullable, so missing values stay null rather than
        /// 0.
        /// </summary>
        public long? numeroMatricula { get; set; }
        public long? quilometragem { get; set; }
        public decimal valorLitro { get; set; }
        public decimal litros { get; set; }
        public decimal valorTransacao { get; set; }
        public string tipoCombustivel { get; set; }
        public int codigoTipoCombustivel { get; set; }
    }
}
