using Repositorio.DAL.Repositorios.Base;
using System;
using System.Collections.Generic;

namespace Repositorio.DAL.Repositorios
{
    public class manifestoRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.manifesto>
    {
        public manifestoRepositorio()
        {
        }

        public manifestoRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        public List<Repositorio.Entidades.Repositorios.manifesto> BuscarManifestoTipoInclusaoTrocarNumero(List<int> pTipoInclusaoManifesto_TrocarNumero, DateTime pDataDoDocumentoEmissao)
        {
            throw new NotImplementedException();
        }

        public void BloquerManifestoMaiorUmMilhao(object pGrupo, object pEmpresa, object pFilial, object pUnidade)
        {
            throw new NotImplementedException();
        }
    }
}
