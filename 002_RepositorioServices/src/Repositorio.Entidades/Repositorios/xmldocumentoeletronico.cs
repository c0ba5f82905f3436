/*
 * Stores XML content keyed by grupo, empresa, filial and a long sequencia, together with
 * cancellation, insurer and import-count columns. Three nested enums each name a single int value
 * of operacao, geradodocumentoidee or cancelardocumentoidee. The int columns are not typed as
 * those enums, so other values still fit.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class xmldocumentoeletronico
    {
        [Key, Column(Order = 0)]
        public int grupo { get; set; }
        [Key, Column(Order = 1)]
        public int empresa { get; set; }
        [Key, Column(Order = 2)]
        public int filial { get; set; }
        public string chaveacesso { get; set; }
        /// <summary>
        /// dtcancelamento and numeroprotocolocancelamento are nullable and may stay empty. By
        /// contrast, dtalt and dtinc are plain DateTime and read as DateTime.MinValue when never
        /// set.
        /// </summary>
        public DateTime? dtcancelamento { get; set; }
        public DateTime dtalt { get; set; }
        public long? numeroprotocolocancelamento { get; set; }
        public string motivocancelamento { get; set; }
        public int cancelardocumentoidee { get; set; }
        public int tipodocumento { get; set; }
        /// <summary>
        /// Fourth key part. chaveacesso is not in the key, so the same chaveacesso may appear on
        /// more than one row.
        /// </summary>
        [Key, Column(Order = 3)]
        public long sequencia { get; set; }
        public DateTime dtinc { get; set; }
        public string cnpjcpfcodigoemissor { get; set; }
        public string versaolayout { get; set; }
        public string conteudoxml { get; set; }
        public int tipoinclusao { get; set; }
        public int operacao { get; set; }
        public int geradodocumentoidee { get; set; }
        public string cnpjcpfcodigoseguradora { get; set; }
        public string nomeseguradora { get; set; }
        public string numeroapoliceseguradora { get; set; }
        public string protocoloaverbacaoseguradora { get; set; }
        public int emissaoterceiro { get; set; }
        /// <summary>
        /// A plain int counter that starts at 0 on a new instance.
        /// </summary>
        public int quantidadetentativaimportacao { get; set; }

        /// <summary>
        /// Valores de operacao.
        /// </summary>
        public enum enumOperacao
        {
            /// <summary>
            /// Only 1 is named, and other operacao ints remain valid for the column.
            /// </summary>
            Entrada = 1
        }

        /// <summary>
        /// Valores de geradodocumentoidee.
        /// </summary>
        public enum enumGeradoDocumentoIDEE
        {
            /// <summary>
            /// Only 2 is named, here and in enumCancelarDocumentoIDEE. No other state of either
            /// column has a name.
            /// </summary>
            Nao = 2
        }

        /// <summary>
        /// Valores de cancelardocumentoidee.
        /// </summary>
        public enum enumCancelarDocumentoIDEE
        {
            Nao = 2
        }
    }
}
