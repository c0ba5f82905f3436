/*
 * Result holder: erro flags failure and mensagem carries the text.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_prefatura_processar_arquivoedi
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}
