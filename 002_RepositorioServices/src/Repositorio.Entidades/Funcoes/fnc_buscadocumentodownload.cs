/*
 * Download payload: the file name, the extension and the raw content bytes.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_buscadocumentodownload
    {
        public string nomearquivo { get; set; }
        public string extensao { get; set; }
        public byte[] conteudoarquivo { get; set; }
    }
}
