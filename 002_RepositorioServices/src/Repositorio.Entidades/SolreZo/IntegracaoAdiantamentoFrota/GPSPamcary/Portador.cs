using System;

namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.GPSPamcary
{
    public class Portador
    {
        public string documentonumero { get; set; }
        public TipoDocumentoPessoa documentotipo { get; set; }
        public string nome { get; set; }
        public string rg { get; set; }
        public string ufrg { get; set; }
        public DateTime dtNascimento { get; set; }
        public string enderecologradouro { get; set; }
        public int endereconumero { get; set; }
        public string enderecocomplemento { get; set; }
        public string enderecobairro { get; set; }
        public string enderecopais { get; set; }
        public string enderecouf { get; set; }
        public string enderecocidade { get; set; }
        public string enderecocep { get; set; }
        public string telefoneddd { get; set; }
        public string telefonenumero { get; set; }
        public string celularddd { get; set; }
        public string celularnumero { get; set; }
        public string email { get; set; }
    }
}
