/*
 * Identity data held by PessoaFisicaMotorista: a long numero, an optional issue date, and issuing
 * body and place as strings.
 */
using System;

namespace Repositorio.Entidades.SolreZo.ApiDocumento.AssociacaoColeta
{
    public class IdentidadeMotorista
    {
        public long numero { get; set; }
        public DateTime? dataexpedicao { get; set; }
        public string orgaoexpedicao { get; set; }
        public string paisexpedicao { get; set; }
        public string ufexpedicao { get; set; }
        public string cidadeexpedicao { get; set; }
    }
}
