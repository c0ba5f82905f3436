namespace Repositorio.Entidades.Funcoes
{
    public class fnc_cte_automatico_ratear
    {
        public bool erro { get; set; }
        public bool efetuarrollback { get; set; }
        public string mensagem { get; set; }
        public string grupo { get; set; }
        public bool? empresa { get; set; }
        public string filial { get; set; }
        public string unidade { get; set; }
        public object diferenciadornumero { get; set; }
        public object serie { get; set; }
        public object numero { get; set; }
        public int tipolog { get; set; }
        public int tipodocumento { get; set; }
    }
}
