namespace Repositorio.Entidades.SolreZo.ApiDocumento.AssociacaoColeta
{
    public class Motorista
    {
        public string acao { get; set; }
        public string motorista { get; set; }
    }
}
