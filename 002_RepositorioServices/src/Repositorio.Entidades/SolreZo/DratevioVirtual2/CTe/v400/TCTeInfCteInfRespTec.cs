/*
 * Maps infRespTec: the responsible company's CNPJ, contact data and the idCSRT and hashCSRT
 * values, all strings omitted when null.
 */
namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Responsável técnico (infRespTec).
    /// </summary>
    public class TCTeInfCteInfRespTec
    {
        public string CNPJ { get; set; }
        public string xContato { get; set; }
        public string email { get; set; }
        public string fone { get; set; }
        public string idCSRT { get; set; }
        public string hashCSRT { get; set; }
    }
}
