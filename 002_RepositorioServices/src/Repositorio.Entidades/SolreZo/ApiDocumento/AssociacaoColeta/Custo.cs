/*
 * Holds one cost line of a Documento. dtinc and the two percentage fields are strings, so their
 * format is left to whoever fills them. valor is a decimal and sequencia an int.
 */
using System;

namespace Repositorio.Entidades.SolreZo.ApiDocumento.AssociacaoColeta
{
    public class Custo
    {
        public string dtinc { get; set; }
        public string tipocusto { get; set; }
        public string descricao { get; set; }
        public decimal valor { get; set; }
        public string tipooperacao { get; set; }
        public string identificacaolivrofiscal { get; set; }
        /// <summary>
        /// The origin-document references are strings here, though Documento holds filial and
        /// unidade as ints.
        /// </summary>
        public string numerosequenciadocumentoorigem { get; set; }
        public string filialdocumentoorigem { get; set; }
        public string unidadedocumentoorigem { get; set; }
        public string cnpjcpfcodigofornecedor { get; set; }
        public string razaosocialfornecedor { get; set; }
        public string observacao { get; set; }
        public int sequencia { get; set; }
        public string percsobrereceita { get; set; }
        public string percsobredespesa { get; set; }
    }
}
