/*
 * Queues an import entry for a grupo, empresa and filial, keyed by a long id. situacao is stored
 * as an int, and its named values are those of enumSituacao.
 */
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class filaimportacaoxmlnfsemigrate
    {
        [Key]
        public long id { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int filial { get; set; }
        public int situacao { get; set; }

        /// <summary>
        /// Valores de situacao.
        /// </summary>
        public enum enumSituacao
        {
            AguardandoProcessamento = 1,
            ProcessadoAguardandoConsultaEDIWS = 2
        }
    }
}
