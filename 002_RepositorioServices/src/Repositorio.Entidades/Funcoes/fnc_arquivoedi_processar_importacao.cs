/*
 * Outcome holder: an error flag paired with a descriptive message.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_arquivoedi_processar_importacao
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}
