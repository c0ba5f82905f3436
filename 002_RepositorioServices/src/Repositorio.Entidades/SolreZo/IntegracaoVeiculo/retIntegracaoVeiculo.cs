namespace Repositorio.Entidades.SolreZo.IntegracaoVeiculo
{
    public class retIntegracaoVeiculo
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }

        /// <summary>
        /// Código de erro devolvido pela gerenciadora (nulo quando o veículo existe nela; 5000: veículo não cadastrado).
        /// </summary>
        public int? IdErro { get; set; }
    }
}
