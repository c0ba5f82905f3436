using Repositorio.DAL.Repositorios.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Repositorio.DAL.Repositorios
{
    public class pagamentoeletronicofreteRepositorio : RepositorioBase<Repositorio.Entidades.Repositorios.pagamentoeletronicofrete>
    {
        public pagamentoeletronicofreteRepositorio()
        {
        }

        public pagamentoeletronicofreteRepositorio(System.Data.Entity.DbContext pContexto)
            : base(pContexto)
        {
        }

        /// <summary>
        /// Contratos de frete (PEF) incluídos desde pDt nas situações da lista, só dos tipos de inclusão informados (null: todos).
        /// </summary>
        public List<Repositorio.Entidades.Repositorios.pagamentoeletronicofrete> BuscarPEFTipoInclusao(List<int> pTipoInclusaoPEF, List<int> pListaSituacao, DateTime pDt)
        {
            return Get(x => pListaSituacao.Contains(x.situacao) && x.dtinc >= pDt && (pTipoInclusaoPEF == null || pTipoInclusaoPEF.Contains(x.tipoinclusao)))
                .OrderBy(x => x.grupo).ThenBy(x => x.empresa).ThenBy(x => x.filial).ThenBy(x => x.sequencia).ToList();
        }
    }
}
