using System;

namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.GPSPamcary
{
    /// <summary>
    /// Campo do WSTransacional da Pamcard: nome (chave do fieldTO, montada a partir da propriedade pai) e formatação do valor.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class AtributoCampoPEF : Attribute
    {
        public int Decimais { get; set; }
        public string Mascara { get; set; }
        public int Tamanho { get; set; }
        public string ValidadorRegex { get; set; }
        public bool Resolucao5867_2019 { get; set; }
        public string Nome { get; set; }
    }
}
