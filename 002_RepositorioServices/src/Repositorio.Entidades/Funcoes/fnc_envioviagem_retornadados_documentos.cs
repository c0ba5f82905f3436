/*
 * One document of a trip: the customer, the CT-e access key, series, number and recipient, and the
 * issuer and carrier CNPJs. It also holds an identifier, a nullable issue date and the items as
 * one string.
 */
using System;

namespace Repositorio.Entidades.Funcoes
{
    public class fnc_envioviagem_retornadados_documentos
    {
        public string cnpjcpfcodigoclientecoletaentrega { get; set; }
        public string conhecimento_chaveacesso { get; set; }
        public string tipodocumento_identificacaolivrofiscal { get; set; }
        /// <summary>
        /// Series and number are strings here rather than numbers, so leading zeros are kept.
        /// </summary>
        public string conhecimento_serie { get; set; }
        public string conhecimento_numero { get; set; }
        public string conhecimento_destinatario { get; set; }
        public string cnpjcpfcodigoemissordocumento { get; set; }
        public string cnpj_transportador { get; set; }
        public string identificador_documento { get; set; }
        public DateTime? conhecimento_dtemissao { get; set; }
        public string itens { get; set; }
    }
}
