namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.GPSPamcary
{
    public class AtributoCampoPEF
    {
        public int Decimais { get; set; }
        public string Mascara { get; set; }
        public int Tamanho { get; set; }
        public string ValidadorRegex { get; set; }
        public bool Resolucao5867_2019 { get; set; }
        public string Nome { get; set; }
    }
}
