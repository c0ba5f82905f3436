/*
 * One row, keyed by a long id, pairs a source location (grupo, empresa, filial, unidade),
 * chaveacesso and codigousuario with a second set of coleta identifier columns and the processing
 * result in situacao, mensagemretorno and acaoexecutada.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class gerarcoletaautomatico
    {
        [Key]
        public long id { get; set; }
        public int situacao { get; set; }
        public DateTime dtinc { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int filial { get; set; }
        public int unidade { get; set; }
        public string chaveacesso { get; set; }
        public long codigousuario { get; set; }
        public string mensagemretorno { get; set; }
        public int acaoexecutada { get; set; }
        public int grupocoleta { get; set; }
        public int empresacoleta { get; set; }
        public int filialcoleta { get; set; }
        public int unidadecoleta { get; set; }
        public int diferenciadornumerocoleta { get; set; }
        public int seriecoleta { get; set; }
        public long numerocoleta { get; set; }
        /// <summary>
        /// dtprocessado is non-nullable, so an object created in code without setting it holds
        /// DateTime.MinValue.
        /// </summary>
        public DateTime dtprocessado { get; set; }
    }
}
