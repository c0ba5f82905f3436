using Repositorio.DAL.Repositorios.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Repositorio.DAL.Repositorios
{
    public class averbacaoseguroRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.averbacaoseguro>
    {
        public averbacaoseguroRepositorio()
        {
        }

        public averbacaoseguroRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public averbacaoseguroRepositorio(Action<string> pProcedureLog)
            : base(pProcedureLog)
        {
        }

        public List<Repositorio.Entidades.Repositorios.averbacaoseguro> averbacaoSeguroPendenteErroManifesto(object pGrupo, object pEmpresa, object pFilial, object pUnidade, object pDiferenciadornumero, object pSerie, object pNumero)
        {
            return Get(x => x.tipodocumento == (int)Repositorio.Util.enuTipoConhecimento.Manifesto && x.grupo == (int)pGrupo && x.empresa == (int)pEmpresa && x.filialdocumento == (int)pFilial
                && x.unidadedocumento == (int)pUnidade && x.diferenciadornumerodocumento == (int)pDiferenciadornumero && x.seriedocumento == (int)pSerie
                && x.numerodocumento == (int)pNumero && (x.situacao == 1 || x.situacao == 3)).ToList();
        }
    }
}
