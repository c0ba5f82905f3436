/*
 * Describes one stored binary file. It records the document the file belongs to (group, company,
 * location, series, sequence numbers and type), the file name, extension and size, and the content
 * bytes. It also holds the storage configuration id and path, the process, the issuer, the
 * emission date and a note.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class arquivobinario
    {
        /// <summary>
        /// The key is id alone, and the document fields below are not part of it, so the model lets
        /// several files point to the same document.
        /// </summary>
        [Key]
        public long id { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int filial { get; set; }
        public int unidade { get; set; }
        public int diferenciadornumero { get; set; }
        public int serie { get; set; }
        public int? numerosequencia { get; set; }
        public long numerosequenciaitem { get; set; }
        public long numerosequenciaitemitem { get; set; }
        public int? tipodocumento { get; set; }
        public int tipoarquivo { get; set; }
        public DateTime dtinc { get; set; }
        public string filialdigitado { get; set; }
        public string unidadedigitado { get; set; }
        public string nomearquivo { get; set; }
        public string extensao { get; set; }
        /// <summary>
        /// tamanho is a nullable int, so a size above int.MaxValue (2,147,483,647 bytes) cannot be
        /// stored here.
        /// </summary>
        public int? tamanho { get; set; }
        /// <summary>
        /// Loading this entity reads the whole content into memory unless the query projects other
        /// columns instead.
        /// </summary>
        public byte[] conteudoarquivo { get; set; }
        public long idconfiguracaoarmazenamento { get; set; }
        public string caminhoarmazenamento { get; set; }
        public string processo { get; set; }
        public int? tipoarmazenamento { get; set; }
        public string cnpjcpfcodigoemissor { get; set; }
        public DateTime? dtemissao { get; set; }
        public string observacao { get; set; }
        public int tipoinclusao { get; set; }
    }
}
