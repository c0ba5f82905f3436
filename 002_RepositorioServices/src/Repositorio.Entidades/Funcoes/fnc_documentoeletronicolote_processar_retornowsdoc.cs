/*
 * One document from a web service return: its status, its access key and its full key from
 * document type through number. No numeric field can hold null.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_documentoeletronicolote_processar_retornowsdoc
    {
        public int situacao { get; set; }
        public string chaveacesso { get; set; }
        public int tipodocumento { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int filial { get; set; }
        public int unidade { get; set; }
        public int diferenciadornumero { get; set; }
        public int serie { get; set; }
        public long numero { get; set; }
    }
}
