/*
 * One row per long id that ties grupo, empresa and placa to a numerogerenciamentotemperatura. It
 * also holds situacao, the change and authorization dates, idgerenciadoratemperatura and an
 * attempt counter.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class gerenciamentotemperatura
    {
        [Key]
        public long id { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public string placa { get; set; }
        public string numerogerenciamentotemperatura { get; set; }
        /// <summary>
        /// Nullable, so null means no closing date has been recorded.
        /// </summary>
        public DateTime? dtencerramentoviagem { get; set; }

        /// <summary>
        /// enuSituacaoGerenciamento: 2 rejeitado, 3 aprovado pela gerenciadora.
        /// </summary>
        public int situacao { get; set; }
        public DateTime? dtalt { get; set; }
        public DateTime? dtautorizacao { get; set; }
        public int idgerenciadoratemperatura { get; set; }
        public int qtdtentativatransmissao { get; set; }
    }
}
