/*
 * Outcome with an error flag, a message, an optional number and a string of extra fields. Grupo,
 * empresa and the differentiator are typed object, so readers must convert them.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_gerardocumentoautomatico_processar_programacaoembarque
    {
        public bool erro { get; set; }
        public long? numeroprogramacaoembarque { get; set; }
        public string mensagem { get; set; }
        public object grupo { get; set; }
        public object empresa { get; set; }
        public object diferenciadorprogramacaoembarque { get; set; }
        public string camposadicionais { get; set; }
    }
}
