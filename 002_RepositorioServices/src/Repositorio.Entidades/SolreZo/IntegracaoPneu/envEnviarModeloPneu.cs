namespace Repositorio.Entidades.SolreZo.IntegracaoPneu
{
    public class envEnviarModeloPneu
    {
        public long idcontaintegracaopneu { get; set; }
        public string descricao { get; set; }

        /// <summary>
        /// Descrição da marca, já enviada em EnviarMarcaPneu.
        /// </summary>
        public string marca { get; set; }
    }
}
