/*
 * Search filter whose unidade, filial and tipodocumento are nullable, so null means unfiltered,
 * unlike 0. The dates are strings and chaveacesso is a list.
 */
using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.ApiDocumento
{
    public class BuscarDocumentos
    {
        public int? unidade { get; set; }
        public int? filial { get; set; }
        public int? tipodocumento { get; set; }
        public string datainicial { get; set; }
        public string datafinal { get; set; }
        public List<string> chaveacesso { get; set; }
    }
}
