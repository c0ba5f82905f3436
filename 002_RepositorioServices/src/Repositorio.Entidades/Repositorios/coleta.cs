/*
 * A pickup order keyed by seven columns. It holds the status, a semaphore value, the cancel,
 * emission, block, entry, pickup and expected delivery dates, the vehicle and three trailers, the
 * driver, the sender and recipient, and cargo figures.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class coleta
    {
        /// <summary>
        /// Key order is grupo, empresa, filial, unidade, diferenciadornumero, serie, numero, and
        /// Find needs all seven values in this order.
        /// </summary>
        [Key, Column(Order = 0)]
        public int grupo { get; set; }
        [Key, Column(Order = 1)]
        public int empresa { get; set; }
        [Key, Column(Order = 2)]
        public int filial { get; set; }
        [Key, Column(Order = 3)]
        public int unidade { get; set; }
        [Key, Column(Order = 4)]
        public int diferenciadornumero { get; set; }
        [Key, Column(Order = 5)]
        public int serie { get; set; }
        [Key, Column(Order = 6)]
        public int numero { get; set; }
        public int situacao { get; set; }
        /// <summary>
        /// semaforo is an int column, and no named values for it are given here.
        /// </summary>
        public int semaforo { get; set; }
        public DateTime? dtcancelamento { get; set; }
        public DateTime? dtemissao { get; set; }
        public DateTime? dtbloqueadoservico { get; set; }
        public DateTime dtinc { get; set; }
        /// <summary>
        /// The vehicle, the three trailers and the driver are stored as text.
        /// </summary>
        public string veiculo { get; set; }
        public string carreta1 { get; set; }
        public string carreta2 { get; set; }
        public string carreta3 { get; set; }
        public string motorista { get; set; }
        public string cnpjcpfcodigoremetente { get; set; }
        public string cnpjcpfcodigodestinatario { get; set; }
        public DateTime? dtcoleta { get; set; }
        public DateTime? dtentregaprevista { get; set; }
        public string especie { get; set; }
        /// <summary>
        /// quantidade, peso and valormercadoria are not nullable, so unset values read as 0.
        /// </summary>
        public int quantidade { get; set; }
        public decimal peso { get; set; }
        public decimal valormercadoria { get; set; }
    }
}
