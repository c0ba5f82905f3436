/*
 * One trip stop: its order number, type, customer and the documents tied to it.
 */
using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem.Plataforma
{
    public class PontoParada
    {
        public int sequencia { get; set; }
        public string tipo { get; set; }
        public Cliente cliente { get; set; }
        public List<Documento> documento { get; set; }
    }
}
