/*
 * Error flag and message describing how the processing ended.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_coleta_processar_importacao_arquivoedi_notfis_xml
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}
