/*
 * Repository for manifesto with two additions. One query lists manifests numbered from 1000000
 * upward, and one call row-locks such manifests for a single grupo, empresa, filial and unidade.
 */
using Repositorio.DAL.Repositorios.Base;
using System;
using System.Collections.Generic;
using System.Linq;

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
            // A null type list disables the tipoinclusao test, but an empty list matches nothing,
            // because Contains is false for every row. Cancelled manifests and those emitted
            // before pDataDoDocumentoEmissao are excluded.
            return Get(x => x.numero >= 1000000 && x.dtcancelamento == null && x.dtemissao >= pDataDoDocumentoEmissao
                && (pTipoInclusaoManifesto_TrocarNumero == null || pTipoInclusaoManifesto_TrocarNumero.Contains(x.tipoinclusao))).ToList();
        }

        public void BloquerManifestoMaiorUmMilhao(int pGrupo, int pEmpresa, int pFilial, int pUnidade)
        {
            // FOR UPDATE holds locks on the matched rows until the surrounding transaction ends,
            // so the call only has lasting effect inside an open transaction. The selected values
            // are discarded.
            Contexto.Executar("SELECT 1 FROM manifesto WHERE grupo = @p0 AND empresa = @p1 AND filial = @p2 AND unidade = @p3 AND numero >= 1000000 FOR UPDATE",
                pGrupo, pEmpresa, pFilial, pUnidade);
        }
    }
}
