namespace Repositorio.Entidades.Funcoes
{
    public class fnc_documentoeletronicolote_processar_retornowsdoc
    {
        public int situacao { get; set; }
        public string chaveacesso { get; set; }
        public string tipodocumento { get; set; }
        public string grupo { get; set; }
        public bool? empresa { get; set; }
        public string filial { get; set; }
        public string unidade { get; set; }
        public int diferenciadornumero { get; set; }
        public int serie { get; set; }
        public long numero { get; set; }
    }
}
