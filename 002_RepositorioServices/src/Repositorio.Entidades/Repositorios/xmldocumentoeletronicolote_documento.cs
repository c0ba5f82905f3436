/*
 * Holds one document XML per position inside a batch. The first five key parts repeat the batch
 * key, and sequencia numbers the entries. For example, numerolote 10 with sequencia 1 and
 * numerolote 10 with sequencia 2 are two documents in the same batch.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class xmldocumentoeletronicolote_documento
    {
        [Key, Column(Order = 0)]
        public int grupo { get; set; }
        [Key, Column(Order = 1)]
        public int empresa { get; set; }
        [Key, Column(Order = 2)]
        public string uf { get; set; }
        [Key, Column(Order = 3)]
        public int tipodocumento { get; set; }
        [Key, Column(Order = 4)]
        public long numerolote { get; set; }
        [Key, Column(Order = 5)]
        public int sequencia { get; set; }
        /// <summary>
        /// The document-identifying columns are not part of the key, so the same document can
        /// appear in two batches or twice in one.
        /// </summary>
        public int filialdocumento { get; set; }
        public int unidadedocumento { get; set; }
        public string cnpjcpfcodigoemissordocumento { get; set; }
        public int diferencidornumerodocumento { get; set; }
        public int seriedocumento { get; set; }
        public DateTime? dtemissaodocumento { get; set; }
        public long numerosequenciadocumento { get; set; }
        public string xmldocumento { get; set; }
    }
}
