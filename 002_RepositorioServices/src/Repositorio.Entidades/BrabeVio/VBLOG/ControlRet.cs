namespace Repositorio.Entidades.BrabeVio.VBLOG
{
    /// <summary>
    /// Controle dos retornos da VBLOG: código (001 = sucesso) e descrição.
    /// </summary>
    public class ControlRet
    {
        public string Cod { get; set; }
        public string xDesc { get; set; }
    }
}
