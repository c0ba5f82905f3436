/*
 * Identifies the document behind a digital file. It uses process and document type plus the grupo,
 * empresa, filial, unidade, diferenciador, serie and number key, with the issuer CNPJ/CPF.
 * numerosequencia and dtemissao may be null.
 */
using System;

namespace Repositorio.Entidades.Funcoes
{
    public class fnc_arquivodigital_retornar
    {
        public string processo { get; set; }
        public int tipodocumento { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int filial { get; set; }
        public int unidade { get; set; }
        public int diferenciadornumero { get; set; }
        public int serie { get; set; }
        public long? numerosequencia { get; set; }
        public string cnpjcpfcodigoemissor { get; set; }
        public DateTime? dtemissao { get; set; }
    }
}
