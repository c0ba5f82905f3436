/*
 * Error flag and message plus four integer keys: grupo, empresa, filial and unidade.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_chaveacesso_buscargefu
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int filial { get; set; }
        public int unidade { get; set; }
    }
}
