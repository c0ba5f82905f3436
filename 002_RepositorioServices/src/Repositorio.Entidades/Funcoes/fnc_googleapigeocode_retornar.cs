namespace Repositorio.Entidades.Funcoes
{
    public class fnc_googleapigeocode_retornar
    {
        public bool erro { get; set; }
        public object mensagem { get; set; }
        public long? idgoogleapigeocode { get; set; }
        public string urlgoogleapigeocode { get; set; }
        public string chaveapigoogle { get; set; }
        public string urlgoogleapidirections { get; set; }
    }
}
