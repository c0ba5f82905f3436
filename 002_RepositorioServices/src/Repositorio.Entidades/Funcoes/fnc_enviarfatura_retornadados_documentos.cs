/*
 * One document attached to an invoice send: its model, number and series, a nullable issue date,
 * and the NF-e or CT-e key.
 */
using System;

namespace Repositorio.Entidades.Funcoes
{
    public class fnc_enviarfatura_retornadados_documentos
    {
        public int modelo { get; set; }
        public long numero { get; set; }
        public int serie { get; set; }
        public DateTime? dataEmissao { get; set; }
        public string chaveNFeCTe { get; set; }
    }
}
