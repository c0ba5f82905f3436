/*
 * A payable entry keyed by grupo, empresa, filial, unidade and sequencia. It holds its PEF
 * sequence and parcel id, the origin document type, the user, the amount and the due date.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class contaapagar
    {
        [Key, Column(Order = 0)]
        public int grupo { get; set; }
        [Key, Column(Order = 1)]
        public int empresa { get; set; }
        [Key, Column(Order = 2)]
        public int filial { get; set; }
        [Key, Column(Order = 3)]
        public int unidade { get; set; }
        /// <summary>
        /// sequenciapef sits between key columns but is not part of the key, because sequencia
        /// carries Column Order 4 and completes the five-part key.
        /// </summary>
        public long? sequenciapef { get; set; }
        [Key, Column(Order = 4)]
        public long sequencia { get; set; }
        public long idparcelapef { get; set; }
        public int tipodocumentoorigem { get; set; }
        public int? usuariomark { get; set; }
        public decimal valor { get; set; }
        /// <summary>
        /// dtvencimento is nullable, so an entry may be stored without a due date.
        /// </summary>
        public DateTime? dtvencimento { get; set; }
    }
}
