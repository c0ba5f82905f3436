/*
 * Error flag, message, an access key typed object and an int, encerradotrocatrajeto.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_manifestoeletronico_importarxml_gerarmdfe
    {
        public bool erro { get; set; }
        public object chaveacesso { get; set; }
        public string mensagem { get; set; }
        public int encerradotrocatrajeto { get; set; }
    }
}
