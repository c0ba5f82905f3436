/*
 * Shapes the JSON reply of an occurrence-event query. The body carries either error details in
 * several alternative fields (errormsg with msg and reason, erro, error, stepError, erros, and
 * retorno notices) or the ocorrencia_evento list. Each event has an internal order, a type id and
 * its GMT timestamp kept as text.
 */
using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.AvaImportacao.ImportacaoOcorrencia.Plataforma
{
    public class RetOcorrenciaEvento
    {
        public RetOcorrenciaEventoBody body { get; set; }
    }

    public class RetOcorrenciaEventoBody
    {
        public ErrorMsg errormsg { get; set; }
        public string erro { get; set; }
        public string stepError { get; set; }
        public string error { get; set; }
        public List<Retorno> retorno { get; set; }
        public List<string> erros { get; set; }
        public List<OcorrenciaEvento> ocorrencia_evento { get; set; }
    }

    public class ErrorMsg
    {
        public string msg { get; set; }
        public string reason { get; set; }
    }

    public class Retorno
    {
        public string aviso { get; set; }
    }

    public class OcorrenciaEvento
    {
        public string pedido_interno { get; set; }
        public int id_tipo { get; set; }
        public string dthr_gmt { get; set; }
    }
}
