/*
 * One document item line, with its amounts held as decimal and its quantity as int. valortotal is
 * stored as read; nothing here derives it from quantity, unit value and discount.
 */
using System;

namespace Repositorio.Entidades.Funcoes
{
    public class fnc_api_documento_itens
    {
        public int sequencia { get; set; }
        public DateTime dtinc { get; set; }
        public string descricao { get; set; }
        public int quantidade { get; set; }
        public decimal valorunitario { get; set; }
        public decimal valordesconto { get; set; }
        public decimal valortotal { get; set; }
        public string cfop { get; set; }
        public string tipooperacao { get; set; }
        public string descricaotipooperacao { get; set; }
    }
}
