/*
 * Outcome with an error flag, messages, a pending-document flag and the document's key parts:
 * grouping, company, branch, unit, differentiator, series and number.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_gerardocumentoautomatico_processar_conhecimentocalcular
    {
        public bool erro { get; set; }
        /// <summary>
        /// The key parts are typed object, so readers must cast or convert whatever value was
        /// assigned.
        /// </summary>
        public object grupo { get; set; }
        public object empresa { get; set; }
        public object filial { get; set; }
        public object unidade { get; set; }
        public object diferenciadornumero { get; set; }
        public object serie { get; set; }
        public object numero { get; set; }
        public string mensagem { get; set; }
        public string exceptioncontext { get; set; }
        public string mensagemaviso { get; set; }
        public bool docpendente { get; set; }
    }
}
