/*
 * Outcome with an error flag, a message, an optional transport number and key parts typed object,
 * which readers must convert.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_gerardocumentoautomatico_processar_transporte
    {
        public bool erro { get; set; }
        public long? numerotransporte { get; set; }
        public string mensagem { get; set; }
        public object grupo { get; set; }
        public object empresa { get; set; }
        public object diferenciadortransporte { get; set; }
    }
}
