/*
 * Transmission result for Target: untyped sent and returned files, an offline flag, error and
 * message texts, situation code, card transaction id, and a timestamp that is DateTime.MinValue
 * when unset.
 */
using System;

namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.Target
{
    public class retTransmissao
    {
        public object ArquivoEnvio { get; set; }
        public object ArquivoRetorno { get; set; }
        public bool ProcessamentoOffine { get; set; }
        public string Erro { get; set; }
        public DateTime DataHoraProcessamento { get; set; }
        public int IdTransacaoCartao { get; set; }
        public string Mensagem { get; set; }
        public string CodigoSituacaoAdministradora { get; set; }
    }
}
