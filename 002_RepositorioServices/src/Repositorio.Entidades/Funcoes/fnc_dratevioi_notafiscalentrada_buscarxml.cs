/*
 * Result of fetching an incoming invoice XML: number, message, error and exception context, issuer
 * CNPJ/CPF/code and issue date. grupo, empresa and serie are typed object, so they need conversion
 * before numeric use.
 */
using System;

namespace Repositorio.Entidades.Funcoes
{
    public class fnc_dratevioi_notafiscalentrada_buscarxml
    {
        public long? numero { get; set; }
        public string mensagem { get; set; }
        public bool erro { get; set; }
        public string exceptioncontext { get; set; }
        public object grupo { get; set; }
        public object empresa { get; set; }
        public object serie { get; set; }
        public string cnpjcpfcodigo { get; set; }
        public DateTime? dtemissao { get; set; }
    }
}
