namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Evento de carta de correção do CT-e (evCCeCTe).
    /// </summary>
    public class evCCeCTe : LeiauteCTe<evCCeCTe>
    {
        public string descEvento { get; set; }
    }
}
