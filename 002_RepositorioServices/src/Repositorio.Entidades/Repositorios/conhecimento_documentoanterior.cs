/*
 * A previous document cited by a freight document, linked by grupo through numero. It holds the
 * issuer, emission type, model, series, subseries, number, date and access key.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class conhecimento_documentoanterior
    {
        /// <summary>
        /// The key is sequencia alone, and the link columns are not part of it, so one freight
        /// document can have many rows.
        /// </summary>
        [Key]
        public int sequencia { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int filial { get; set; }
        public int unidade { get; set; }
        public int diferenciadornumero { get; set; }
        public int serie { get; set; }
        /// <summary>
        /// numero is a long here, while conhecimento.numero is an int.
        /// </summary>
        public long numero { get; set; }
        public string cnpjcpfcodigoemissor { get; set; }
        public int tipoemissao { get; set; }
        public string modelo { get; set; }
        public string seriedocumento { get; set; }
        public string subseriedocumento { get; set; }
        public string numerodocumento { get; set; }
        public DateTime? dtemissao { get; set; }
        public string chaveacesso { get; set; }
    }
}
