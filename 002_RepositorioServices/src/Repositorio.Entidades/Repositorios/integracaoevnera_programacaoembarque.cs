/*
 * One row per int id for a programacaoembarque identified by grupo, empresa,
 * diferenciadorprogramacaoembarque and numeroprogramacaoembarque, with request and response JSON,
 * situacao and an attempt counter.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class integracaoevnera_programacaoembarque
    {
        [Key]
        public int id { get; set; }
        public int qtdtentativatransmissao { get; set; }
        public int situacao { get; set; }
        public string mensagemretorno { get; set; }
        public string jsonenvio { get; set; }
        public string jsonretorno { get; set; }
        public DateTime dtalt { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int diferenciadorprogramacaoembarque { get; set; }
        public long numeroprogramacaoembarque { get; set; }
        /// <summary>
        /// This is a long, the same type as integracaoevnera_coleta's id.
        /// </summary>
        public long idintegracaoevneracoleta { get; set; }
        public string cnpjcpfcodigomotorista { get; set; }
        public string placa { get; set; }
    }
}
