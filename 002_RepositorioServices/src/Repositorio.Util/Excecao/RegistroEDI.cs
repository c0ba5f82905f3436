using System;
using System.Collections.Generic;

namespace Repositorio.Util.Excecao
{
    public class RegistroEDI
    {
        public RegistroEDI()
        {
        }

        public RegistroEDI(string pPkRegistro, string pFkRegistro, object pTabelanome, int pOrdem, bool pVisivel)
        {
            pkRegistro = pPkRegistro;
            fkRegistro = pFkRegistro;
            ordem = pOrdem;
        }

        public int ordem { get; set; }
        public string fkRegistro { get; set; }
        public string pkRegistro { get; set; }
        public List<object> campos { get; set; }
        public string nomeTabela { get; set; }

        public void addCampo(Repositorio.Entidades.Helpers.Enums.EdiImportacao.CampoEDI pSq, Repositorio.Entidades.Helpers.Enums.EdiImportacao.TipoOperacao p2)
        {
            throw new NotImplementedException();
        }

        public string nextPK()
        {
            throw new NotImplementedException();
        }
    }
}
