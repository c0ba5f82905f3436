/*
 * Holds optional contract start and end dates; either may be null.
 */
using System;

namespace Repositorio.Entidades.SolreZo.ApiDocumento.AssociacaoColeta
{
    public class Contratacao
    {
        public DateTime? datainiciocontrato { get; set; }
        public DateTime? datafimcontrato { get; set; }
    }
}
