namespace Repositorio.Entidades.Funcoes
{
    public class fnc_cte_documentoeletronicolote_insert
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
        public long? numerolote { get; set; }
        public object tipodocumento { get; set; }
        public object grupo { get; set; }
        public object empresa { get; set; }
        public string uf { get; set; }
    }
}
