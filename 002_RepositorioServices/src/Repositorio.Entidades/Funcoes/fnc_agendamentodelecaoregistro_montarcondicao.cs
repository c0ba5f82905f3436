namespace Repositorio.Entidades.Funcoes
{
    /// <summary>
    /// Retorno de fnc_agendamentodelecaoregistro_montarcondicao: a condição adicional de um agendamento de exclusão.
    /// </summary>
    public class fnc_agendamentodelecaoregistro_montarcondicao
    {
        public bool retorno { get; set; }
        public string mensagem { get; set; }
        public string condicao { get; set; }
    }
}
