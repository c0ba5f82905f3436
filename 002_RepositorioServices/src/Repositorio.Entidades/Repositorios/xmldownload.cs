/*
 * Records situacao and mensagem per grupo, empresa and filial. chaveacesso is not in the key, so
 * there is only one row per filial whatever its chaveacesso.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class xmldownload
    {
        [Key, Column(Order = 0)]
        public int grupo { get; set; }
        [Key, Column(Order = 1)]
        public int empresa { get; set; }
        [Key, Column(Order = 2)]
        public int filial { get; set; }
        public int situacao { get; set; }
        public string chaveacesso { get; set; }
        public string mensagem { get; set; }
        public DateTime dtalt { get; set; }
    }
}
