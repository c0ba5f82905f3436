/*
 * Holds classificacao, qualificacao and an optional validity date, nested as
 * RetornoFornecedor.iso.
 */
using System;

namespace Repositorio.Entidades.SolreZo.ApiDocumento.AssociacaoColeta
{
    public class ISO
    {
        public string classificacao { get; set; }
        public string qualificacao { get; set; }
        public DateTime? datavalidadequalificacao { get; set; }
    }
}
