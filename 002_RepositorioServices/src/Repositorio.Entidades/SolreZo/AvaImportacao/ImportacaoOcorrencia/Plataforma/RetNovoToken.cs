/*
 * A renewed token together with its new expiry as a DateTime.
 */
using System;

namespace Repositorio.Entidades.SolreZo.AvaImportacao.ImportacaoOcorrencia.Plataforma
{
    public class RetNovoToken
    {
        public string novoToken { get; set; }
        public DateTime novaValidadeToken { get; set; }
    }
}
