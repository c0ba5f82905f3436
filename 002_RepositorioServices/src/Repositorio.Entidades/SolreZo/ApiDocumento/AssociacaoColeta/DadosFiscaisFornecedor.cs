/*
 * Tax data for a fornecedor in which every field is a string. Values such as optantesimples and
 * exportaacima50porcento are therefore not restricted to a fixed set by this type.
 */
namespace Repositorio.Entidades.SolreZo.ApiDocumento.AssociacaoColeta
{
    public class DadosFiscaisFornecedor
    {
        public string inscricaoestadual { get; set; }
        public string segmento { get; set; }
        public string optantesimples { get; set; }
        public string classificacao { get; set; }
        public string exportaacima50porcento { get; set; }
        public string inscricaomunicipal { get; set; }
        public string classificacaoicms { get; set; }
        public string indicadornaturezaretencao { get; set; }
        public string indicadorinscricaoestadual { get; set; }
    }
}
