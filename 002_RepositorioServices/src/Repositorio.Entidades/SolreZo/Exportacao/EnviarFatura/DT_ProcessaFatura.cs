namespace Repositorio.Entidades.SolreZo.Exportacao.EnviarFatura
{
    public class DT_ProcessaFatura
    {
        public DT_ProcessaFaturaDados dados { get; set; }
    }
}
