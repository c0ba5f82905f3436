/*
 * Holds a timestamped message for an export, linked by idexportacaoarquivo.
 */
using System;

namespace Repositorio.Entidades.Repositorios
{
    public class exportacaoarquivo_log
    {
        public long idexportacaoarquivo { get; set; }
        public string mensagem { get; set; }
        public DateTime dtinc { get; set; }
    }
}
