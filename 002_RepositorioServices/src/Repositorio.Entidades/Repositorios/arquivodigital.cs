/*
 * Ties a digital file to a row of any table through a table name and a key text, and holds the
 * file bytes inline together with a binary file id.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class arquivodigital
    {
        [Key]
        public long sequencia { get; set; }
        public string nometabela { get; set; }
        /// <summary>
        /// pktabela is plain text, so a row's key must be written into it and read back as a
        /// string.
        /// </summary>
        public string pktabela { get; set; }
        public int padrao { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public string nomearquivo { get; set; }
        public byte[] arquivo { get; set; }
        public int tipoarquivodigital { get; set; }
        public DateTime dtarquivo { get; set; }
        /// <summary>
        /// idarquivobinario is a non-nullable long, so it reads as 0 when no id is set.
        /// </summary>
        public long idarquivobinario { get; set; }
        public string observacao { get; set; }
    }
}
