/*
 * A service entry made of an int code, a description and a name.
 */
namespace Repositorio.Entidades.Publicas
{
    public class gerenciamentoservico
    {
        public int codigoservico { get; set; }
        public string descricao { get; set; }
        public string nome { get; set; }
    }
}
