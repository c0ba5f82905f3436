/*
 * Holds XML content keyed by the pair cnpjcpf and nsu, plus a nested enum that names two
 * tipodocumento values.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class xmldistribuicaodfe
    {
        public string chaveacesso { get; set; }
        public string tipoevento { get; set; }
        public string conteudoxml { get; set; }
        /// <summary>
        /// Key order comes from Column(Order), not from declaration order. cnpjcpf is first (0) and
        /// nsu second (1), even though nsu is declared first.
        /// </summary>
        [Key, Column(Order = 1)]
        public string nsu { get; set; }
        /// <summary>
        /// Stored as a plain int. enumTipoDocumento names 6 and 12, but any int fits.
        /// </summary>
        public int tipodocumento { get; set; }
        [Key, Column(Order = 0)]
        public string cnpjcpf { get; set; }
        public string nomeschema { get; set; }
        public string versaolayout { get; set; }
        public DateTime dtinc { get; set; }

        /// <summary>
        /// Valores de tipodocumento.
        /// </summary>
        public enum enumTipoDocumento
        {
            CTe = 6,
            NFe = 12
        }
    }
}
