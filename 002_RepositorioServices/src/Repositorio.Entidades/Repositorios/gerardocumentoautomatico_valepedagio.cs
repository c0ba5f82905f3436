/*
 * Links a long sequencia to a document identified by grupo, empresa, filial, unidade,
 * diferenciadorsequencia and sequenciadocumento. All seven columns form the key, and each link
 * keeps a situacao, an inclusion date and an attempt counter.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class gerardocumentoautomatico_valepedagio
    {
        [Key, Column(Order = 0)]
        public long sequencia { get; set; }
        [Key, Column(Order = 1)]
        public int grupo { get; set; }
        [Key, Column(Order = 2)]
        public int empresa { get; set; }
        [Key, Column(Order = 3)]
        public int filial { get; set; }
        [Key, Column(Order = 4)]
        public int unidade { get; set; }
        [Key, Column(Order = 5)]
        public int diferenciadorsequencia { get; set; }
        [Key, Column(Order = 6)]
        public int sequenciadocumento { get; set; }
        /// <summary>
        /// These three columns are outside the key, so updating them never changes which row the
        /// link is.
        /// </summary>
        public int situacao { get; set; }
        public DateTime dtinc { get; set; }
        public int tentativatransmitir { get; set; }
    }
}
