/*
 * Seven values that match Documento's grupo through numero fields. Unlike the other types here,
 * its properties are PascalCase.
 */
namespace Repositorio.Entidades.SolreZo.ApiDocumento.AssociacaoColeta
{
    public class ParametrosChaveColeta
    {
        public int Grupo { get; set; }
        public int Empresa { get; set; }
        public int Filial { get; set; }
        public int Unidade { get; set; }
        public int Diferenciador { get; set; }
        public int Serie { get; set; }
        public long Numero { get; set; }
    }
}
