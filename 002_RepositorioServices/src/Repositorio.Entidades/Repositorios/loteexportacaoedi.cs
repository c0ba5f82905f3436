/*
 * Holds one export batch row: a nomearquivo tied to grupo, empresa, filial and unidade, with short
 * state codes and dtinc.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class loteexportacaoedi
    {
        [Key]
        public long sequencia { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        /// <summary>
        /// Both sequenciaediautomatico columns are nullable, so a batch need not reference either
        /// one.
        /// </summary>
        public int? sequenciaediautomatico { get; set; }
        public int? sequenciaediautomaticolog { get; set; }
        public int filial { get; set; }
        public int unidade { get; set; }
        public int usuarioinclusao { get; set; }
        public string nomearquivo { get; set; }
        /// <summary>
        /// origem, tipogeracao and situacao are short, so values outside the Int16 range cannot be
        /// stored.
        /// </summary>
        public short origem { get; set; }
        public string tipoarquivo { get; set; }
        public short tipogeracao { get; set; }
        public short situacao { get; set; }
        public DateTime dtinc { get; set; }
    }
}
