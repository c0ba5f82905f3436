using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.AvaImportacao
{
    public class RegistroEDI
    {
        public RegistroEDI()
        {
        }

        public RegistroEDI(string p1, string p2, string p3, int p4, bool p5)
        {
        }

        public List<object> campos { get; set; }
        public string nomeTabela { get; set; }
    }
}
