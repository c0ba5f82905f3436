/*
 * One document inside a LayoutLote, combining identification fields, status and dates, totals, an
 * Imposto and lists of Custo and Itens. Dates such as dtemissao, dtentrada and dtcancelamento are
 * strings, so this type does no date parsing or validation.
 */
using System;
using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.ApiDocumento.AssociacaoColeta
{
    public class Documento
    {
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int filial { get; set; }
        public int unidade { get; set; }
        public string cnpjcpfcodigoemissor { get; set; }
        public string cnpjcpfcodigo { get; set; }
        /// <summary>
        /// grupo, empresa, filial, unidade, diferenciadornumero, serie and numero line up with the
        /// seven fields of ParametrosChaveColeta.
        /// </summary>
        public int diferenciadornumero { get; set; }
        public int serie { get; set; }
        public long numero { get; set; }
        public string tipodocumento { get; set; }
        public string chaveacesso { get; set; }
        public string dtemissao { get; set; }
        public string dtentrada { get; set; }
        public string situacaodocumento { get; set; }
        public string dtcancelamento { get; set; }
        public int modelo { get; set; }
        public string naturezaoperacao { get; set; }
        public decimal valortotalmercadoria { get; set; }
        public decimal valortotaldocumento { get; set; }
        public string ufdocumento { get; set; }
        public string usuarioemissor { get; set; }
        public string nomeusuarioemissor { get; set; }
        public string tipooperacao { get; set; }
        public string descricaotipooperacao { get; set; }
        public Imposto imposto { get; set; }
        /// <summary>
        /// Neither list is initialised, so a new Documento has custo and itens null rather than
        /// empty.
        /// </summary>
        public List<Custo> custo { get; set; }
        public List<Itens> itens { get; set; }
    }
}
