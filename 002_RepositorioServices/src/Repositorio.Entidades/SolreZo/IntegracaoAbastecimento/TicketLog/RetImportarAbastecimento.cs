/*
 * Reply to a fuel import: a success flag and the list of transactions.
 */
using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.IntegracaoAbastecimento.TicketLog
{
    public class RetImportarAbastecimento
    {
        public bool sucesso { get; set; }
        public List<TransacaoAbastecimento> transacoes { get; set; }
    }
}
