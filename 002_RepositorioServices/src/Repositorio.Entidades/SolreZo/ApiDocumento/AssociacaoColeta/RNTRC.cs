/*
 * Holds a long numero, an optional validity date and an active flag. diasparavalidar and
 * diasparaavisar are strings, not numbers.
 */
using System;

namespace Repositorio.Entidades.SolreZo.ApiDocumento.AssociacaoColeta
{
    public class RNTRC
    {
        public long numero { get; set; }
        public DateTime? datavalidade { get; set; }
        public bool ativoinativo { get; set; }
        public string descricao { get; set; }
        public string acaovencimento { get; set; }
        public string diasparavalidar { get; set; }
        public string diasparaavisar { get; set; }
    }
}
