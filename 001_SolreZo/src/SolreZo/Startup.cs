namespace SolreZo
{
    /// <summary>
    /// Base dos serviços da API: carrega os parâmetros do SolreZo (enuCodigoServico.SolreZo) e identifica
    /// o log de eventos antes do construtor de cada serviço.
    /// </summary>
    public class Startup
    {
        public Repositorio.Services.Maintenance.SolreZo ParametroSistema { get; private set; }
        public string EventoWindowsLog { get; private set; }
        public string EventoWindowsFonte { get; private set; }

        /// <summary>
        /// Grupo, empresa e filial da requisição (cabeçalhos HTTP Grupo, Empresa e Filial).
        /// </summary>
        public int Grupo { get; set; }
        public int Empresa { get; set; }
        public int Filial { get; set; }

        public Startup()
        {
            EventoWindowsLog = "SolreZo";
            EventoWindowsFonte = GetType().Name;
            ParametroSistema = new Repositorio.Services.Maintenance.SolreZo(EventoWindowsLog, EventoWindowsFonte);
        }
    }
}
