/*
 * Settings row keyed by grupo, empresa, filial, unidade and tipodocumento, so each tipodocumento
 * has its own settings per unidade.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class unidade_parametro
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
        /// With tipodocumento in the key, a key lookup needs all five values in order, e.g. (1, 2,
        /// 3, 4, 57).
        /// </summary>
        [Key, Column(Order = 4)]
        public int tipodocumento { get; set; }
        public string layoutdocumento { get; set; }
        /// <summary>
        /// emitirdocumentoeletronico and contingenciadocumentoeletronico are int flags. The
        /// modalidade and both lote counts are nullable and may be absent.
        /// </summary>
        public int emitirdocumentoeletronico { get; set; }
        public int contingenciadocumentoeletronico { get; set; }
        public int? modalidadecontingencia { get; set; }
        public int? quantidadedocumentosloteemissaocontingencia { get; set; }
        public int? quantidadedocumentosloteemissaonormal { get; set; }
        /// <summary>
        /// utilizarseriedistinta is a required int, while seriepadrao is nullable.
        /// </summary>
        public int utilizarseriedistinta { get; set; }
        public int? seriepadrao { get; set; }
        public int imprimirafretamentoaposdocumento { get; set; }
    }
}
