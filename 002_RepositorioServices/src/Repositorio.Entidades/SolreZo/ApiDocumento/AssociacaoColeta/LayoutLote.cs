/*
 * Wraps a batch of Documento; documentos starts null, not empty.
 */
using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.ApiDocumento.AssociacaoColeta
{
    public class LayoutLote
    {
        public List<Documento> documentos { get; set; }
    }
}
