/*
 * Holds one row keyed by grupo, empresa and sequencia. It carries administrator ids, user and
 * scope columns, a numerociot, closing settings and int state codes.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class pagamentoeletronicofrete
    {
        /// <summary>
        /// sequencia is unique only within its grupo and empresa. The _arquivo, _parcela and
        /// _retorno entities reuse these three columns as the start of their own keys.
        /// </summary>
        [Key, Column(Order = 0)]
        public int grupo { get; set; }
        [Key, Column(Order = 1)]
        public int empresa { get; set; }
        [Key, Column(Order = 2)]
        public long sequencia { get; set; }
        public int? administradorapef { get; set; }
        public string idviagemadministradora { get; set; }
        public int filial { get; set; }
        public int codigousuario { get; set; }
        public int? unidade { get; set; }
        public int dratevioi { get; set; }
        public string numerociot { get; set; }
        /// <summary>
        /// dtencerramento and dtinc are nullable. qtdtentativaencerramento is a plain int that
        /// starts at 0 on a new instance.
        /// </summary>
        public DateTime? dtencerramento { get; set; }
        public int encerrarautomaticamente { get; set; }
        public int qtdtentativaencerramento { get; set; }
        public DateTime? dtinc { get; set; }
        public int situacao { get; set; }
        public int tipoinclusao { get; set; }
    }
}
