/*
 * Outcome holder: an error flag and a message describing the result.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_arquivoedi_prefatura_processar_vinculo_documento
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}
