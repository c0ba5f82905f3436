namespace Repositorio.Entidades.SolreZo.IntegracaoPneu
{
    public class envEnviarPneu
    {
        public long idcontaintegracaopneu { get; set; }
        public string numerofogo { get; set; }

        /// <summary>
        /// Descrição da marca, já enviada em EnviarMarcaPneu.
        /// </summary>
        public string marca { get; set; }

        /// <summary>
        /// Placa do veículo em que o pneu está montado (vazia se não está).
        /// </summary>
        public string placa { get; set; }
    }
}
