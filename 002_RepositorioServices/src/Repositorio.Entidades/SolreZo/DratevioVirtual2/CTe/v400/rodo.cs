namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Modal rodoviário (rodo).
    /// </summary>
    public class rodo : LeiauteCTe<rodo>
    {
        public string RNTRC { get; set; }
    }
}
