namespace Repositorio.Services.Funcoes
{
    public class Veiculo
    {
        public bool contemErro { get; set; }
        public string descricaoErro { get; set; }
    }
}
