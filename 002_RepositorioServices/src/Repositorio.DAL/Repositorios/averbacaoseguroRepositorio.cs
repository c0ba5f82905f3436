using Repositorio.DAL.Repositorios.Base;
using System;
using System.Collections.Generic;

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
            throw new NotImplementedException();
        }
    }
}
