/*
 * Request body that links a motorista, a veiculo and up to three carretas to the document named by
 * chavedocumentocoleta. acao is an int and dataevento may be null.
 */
using System;

namespace Repositorio.Entidades.SolreZo.ApiDocumento.AssociacaoColeta
{
    public class JsonAssociacaoColeta
    {
        public int acao { get; set; }
        public string chavedocumentocoleta { get; set; }
        public DateTime? dataevento { get; set; }
        public string motorista { get; set; }
        public string veiculo { get; set; }
        public string carreta1 { get; set; }
        public string carreta2 { get; set; }
        public string carreta3 { get; set; }
    }
}
